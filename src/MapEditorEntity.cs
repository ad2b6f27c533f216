/// <summary>
/// Typed accessors over the generic Entitas entity for the two map editor components, each
/// addressed by its index from MapEditorComponentsLookup. For each component, the value overloads
/// build a component and fill its Value before adding or replacing it. The component overloads
/// instead take an instance the caller has already built, such as one from the matching Create
/// method.
/// </summary>
public sealed class MapEditorEntity : Entitas.Entity {

    /// <summary>
    /// The cast holds because index 0 maps to this type in the lookup; check hasEditorMapData
    /// first, since Entitas GetComponent throws when the slot is empty.
    /// </summary>
    public Code.Systems.Input.EditorMapData editorMapData { get { return (Code.Systems.Input.EditorMapData)GetComponent(MapEditorComponentsLookup.EditorMapData); } }
    public bool hasEditorMapData { get { return HasComponent(MapEditorComponentsLookup.EditorMapData); } }

    /// <summary>
    /// CreateComponent can hand back a pooled instance for this index, so Value is written fresh
    /// each time; AddComponent throws if the entity already has this component.
    /// </summary>
    public void AddEditorMapData(Code.Features.MapResourceFileData newValue) {
        var index = MapEditorComponentsLookup.EditorMapData;
        var component = CreateComponent<Code.Systems.Input.EditorMapData>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds the component the same way as AddEditorMapData, but ReplaceComponent also works when
    /// the component is absent, adding it instead.
    /// </summary>
    public void ReplaceEditorMapData(Code.Features.MapResourceFileData newValue) {
        var index = MapEditorComponentsLookup.EditorMapData;
        var component = CreateComponent<Code.Systems.Input.EditorMapData>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEditorMapData() {
        RemoveComponent(MapEditorComponentsLookup.EditorMapData);
    }

    /// <summary>
    /// Returns an unattached component for the caller to fill and then pass to the AddEditorMapData
    /// or ReplaceEditorMapData overload that takes a component.
    /// </summary>
    public Code.Systems.Input.EditorMapData CreateEditorMapData() {
        var index = MapEditorComponentsLookup.EditorMapData;
        var component = CreateComponent<Code.Systems.Input.EditorMapData>(index);
        return component;
    }

    public void AddEditorMapData(Code.Systems.Input.EditorMapData _component) {
        AddComponent(MapEditorComponentsLookup.EditorMapData, _component);
    }

    public void ReplaceEditorMapData(Code.Systems.Input.EditorMapData _component) {
        ReplaceComponent(MapEditorComponentsLookup.EditorMapData, _component);
    }

    public Code.Systems.Input.SelectedTerrainType selectedTerrainType { get { return (Code.Systems.Input.SelectedTerrainType)GetComponent(MapEditorComponentsLookup.SelectedTerrainType); } }
    public bool hasSelectedTerrainType { get { return HasComponent(MapEditorComponentsLookup.SelectedTerrainType); } }

    public void AddSelectedTerrainType(Code.Features.TerrainType newValue) {
        var index = MapEditorComponentsLookup.SelectedTerrainType;
        var component = CreateComponent<Code.Systems.Input.SelectedTerrainType>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Mirrors ReplaceEditorMapData for slot 1: the terrain value is written into a new or pooled
    /// component before ReplaceComponent stores it.
    /// </summary>
    public void ReplaceSelectedTerrainType(Code.Features.TerrainType newValue) {
        var index = MapEditorComponentsLookup.SelectedTerrainType;
        var component = CreateComponent<Code.Systems.Input.SelectedTerrainType>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removes only this component; the entity itself stays alive.
    /// </summary>
    public void RemoveSelectedTerrainType() {
        RemoveComponent(MapEditorComponentsLookup.SelectedTerrainType);
    }

    public Code.Systems.Input.SelectedTerrainType CreateSelectedTerrainType() {
        var index = MapEditorComponentsLookup.SelectedTerrainType;
        var component = CreateComponent<Code.Systems.Input.SelectedTerrainType>(index);
        return component;
    }

    public void AddSelectedTerrainType(Code.Systems.Input.SelectedTerrainType _component) {
        AddComponent(MapEditorComponentsLookup.SelectedTerrainType, _component);
    }

    public void ReplaceSelectedTerrainType(Code.Systems.Input.SelectedTerrainType _component) {
        ReplaceComponent(MapEditorComponentsLookup.SelectedTerrainType, _component);
    }
}
