/// <summary>
/// Holds the map editor's entities and treats the editor map data and the selected terrain type
/// each as a unique value, kept as a component on at most one entity. Each pair of getters finds
/// that entity through a group built from the matching MapEditorMatcher. The Set, Replace and
/// Remove methods then create, update or destroy that entity.
/// </summary>
public sealed class MapEditorContext : Entitas.Context<MapEditorEntity> {
#pragma warning disable 109

    /// <summary>
    /// Sizes entities to the two component slots and starts entity creation indices at 0; the
    /// context info carries the names and types that describe each slot.
    /// </summary>
    public MapEditorContext()
        : base(
            MapEditorComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "MapEditor",
                MapEditorComponentsLookup.componentNames,
                MapEditorComponentsLookup.componentTypes
            )
        ) {
    }

    /// <summary>
    /// GetSingleEntity returns null when no entity has the component and throws when more than one
    /// does, which is why SetEditorMapData refuses a second one.
    /// </summary>
    public MapEditorEntity editorMapDataEntity { get { return GetGroup(MapEditorMatcher.EditorMapData).GetSingleEntity(); } }

    /// <summary>
    /// Reads through the entity without a null check, so callers must test hasEditorMapData first.
    /// </summary>
    public Code.Systems.Input.EditorMapData editorMapData { get { return editorMapDataEntity.editorMapData; } }
    public bool hasEditorMapData { get { return editorMapDataEntity != null; } }

    public MapEditorEntity SetEditorMapData(Code.Features.MapResourceFileData newValue) {
        if (hasEditorMapData) {
            throw new Entitas.EntitasException("Could not set EditorMapData!\n" + this + " already has an entity with Code.Systems.Input.EditorMapData!",
                "You should check if the context already has a editorMapDataEntity before setting it or use context.ReplaceEditorMapData().");
        }
        var entity = CreateEntity();
        entity.AddEditorMapData(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the unique entity on first use and otherwise swaps the component on the existing
    /// one, so it never reaches the exception in SetEditorMapData.
    /// </summary>
    public void ReplaceEditorMapData(Code.Features.MapResourceFileData newValue) {
        var entity = editorMapDataEntity;
        if (entity == null) {
            entity = SetEditorMapData(newValue);
        } else {
            entity.ReplaceEditorMapData(newValue);
        }
    }

    /// <summary>
    /// Destroys the whole entity, not just its component.
    /// </summary>
    public void RemoveEditorMapData() {
        DestroyEntity(editorMapDataEntity);
    }

    public MapEditorEntity selectedTerrainTypeEntity { get { return GetGroup(MapEditorMatcher.SelectedTerrainType).GetSingleEntity(); } }

    public Code.Systems.Input.SelectedTerrainType selectedTerrainType { get { return selectedTerrainTypeEntity.selectedTerrainType; } }
    public bool hasSelectedTerrainType { get { return selectedTerrainTypeEntity != null; } }

    public MapEditorEntity SetSelectedTerrainType(Code.Features.TerrainType newValue) {
        if (hasSelectedTerrainType) {
            throw new Entitas.EntitasException("Could not set SelectedTerrainType!\n" + this + " already has an entity with Code.Systems.Input.SelectedTerrainType!",
                "You should check if the context already has a selectedTerrainTypeEntity before setting it or use context.ReplaceSelectedTerrainType().");
        }
        var entity = CreateEntity();
        entity.AddSelectedTerrainType(newValue);
        return entity;
    }

    /// <summary>
    /// Same create-or-replace rule as ReplaceEditorMapData, applied to the selected terrain type.
    /// </summary>
    public void ReplaceSelectedTerrainType(Code.Features.TerrainType newValue) {
        var entity = selectedTerrainTypeEntity;
        if (entity == null) {
            entity = SetSelectedTerrainType(newValue);
        } else {
            entity.ReplaceSelectedTerrainType(newValue);
        }
    }

    public void RemoveSelectedTerrainType() {
        DestroyEntity(selectedTerrainTypeEntity);
    }
}
