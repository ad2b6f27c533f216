/// <summary>
/// Gives typed access to the component slots of an Entitas entity, one slot for each index constant
/// in GameMetaStateComponentsLookup. Every component gets the same set of members: a getter that
/// casts the stored object, a has-check, Add and Replace overloads that fill a pooled instance from
/// arguments, Remove, Create for a blank pooled instance, and Add and Replace overloads taking a
/// ready instance. Storage, pooling and change events all live in the base Entitas.Entity. These
/// members only choose the index and set fields.
/// </summary>
public sealed class GameMetaStateEntity : Entitas.Entity {

    /// <summary>
    /// Casts whatever sits in slot 0; Entitas throws when the slot is empty, so test
    /// hasContentLockState before reading.
    /// </summary>
    public Code.Features.ContentLockState contentLockState { get { return (Code.Features.ContentLockState)GetComponent(GameMetaStateComponentsLookup.ContentLockState); } }
    public bool hasContentLockState { get { return HasComponent(GameMetaStateComponentsLookup.ContentLockState); } }

    /// <summary>
    /// Expects the slot to be empty, because Entitas's AddComponent rejects an index that already
    /// holds a component; use ReplaceContentLockState to overwrite.
    /// </summary>
    public void AddContentLockState(System.Collections.Generic.Dictionary<Code.Features.BuildingType, Code.Features.ContentLock> newLockState, System.Collections.Generic.Dictionary<Code.Features.TerrainType, Code.Features.ContentLock> newTerrainState) {
        var index = GameMetaStateComponentsLookup.ContentLockState;
        // Takes an instance from this index's component pool instead of always allocating, so it
        // may hold an earlier user's dictionaries until both fields below are assigned.
        var component = CreateComponent<Code.Features.ContentLockState>(index);
        component.LockState = newLockState;
        component.TerrainState = newTerrainState;
        // Fields are set before this call because AddComponent raises the entity's component-added
        // event, and listeners that read the component at that moment must already see the new
        // dictionaries.
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not slot 0 is filled: Entitas adds when the slot is empty, and otherwise
    /// swaps in the new instance and raises a replaced event.
    /// </summary>
    public void ReplaceContentLockState(System.Collections.Generic.Dictionary<Code.Features.BuildingType, Code.Features.ContentLock> newLockState, System.Collections.Generic.Dictionary<Code.Features.TerrainType, Code.Features.ContentLock> newTerrainState) {
        var index = GameMetaStateComponentsLookup.ContentLockState;
        var component = CreateComponent<Code.Features.ContentLockState>(index);
        component.LockState = newLockState;
        component.TerrainState = newTerrainState;
        // The previous instance goes back to the pool and can be handed out again by a later
        // CreateComponent, so a reference kept to it may later show another caller's values.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if slot 0 is already empty; the removed instance returns to the pool for this
    /// index.
    /// </summary>
    public void RemoveContentLockState() {
        RemoveComponent(GameMetaStateComponentsLookup.ContentLockState);
    }

    /// <summary>
    /// Returns an unattached pooled instance; assign LockState and TerrainState before passing it
    /// to the overloads below, since a reused instance keeps old values.
    /// </summary>
    public Code.Features.ContentLockState CreateContentLockState() {
        return CreateComponent<Code.Features.ContentLockState>(GameMetaStateComponentsLookup.ContentLockState);
    }

    /// <summary>
    /// Stores the given instance as it is and sets no fields, unlike the two-dictionary overload,
    /// so an instance from CreateContentLockState must be filled first.
    /// </summary>
    public void AddContentLockState(Code.Features.ContentLockState _component) {
        AddComponent(GameMetaStateComponentsLookup.ContentLockState, _component);
    }

    public void ReplaceContentLockState(Code.Features.ContentLockState _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.ContentLockState, _component);
    }

    /// <summary>
    /// Slot 1, whose BuildingState maps building types to bools; reading it while the slot is empty
    /// throws like the other getters.
    /// </summary>
    public Code.Features.ContentNotYetSeenState contentNotYetSeenState { get { return (Code.Features.ContentNotYetSeenState)GetComponent(GameMetaStateComponentsLookup.ContentNotYetSeenState); } }
    public bool hasContentNotYetSeenState { get { return HasComponent(GameMetaStateComponentsLookup.ContentNotYetSeenState); } }

    /// <summary>
    /// Adding a second time throws; code that may run after the map already exists should call
    /// ReplaceContentNotYetSeenState.
    /// </summary>
    public void AddContentNotYetSeenState(System.Collections.Generic.Dictionary<Code.Features.BuildingType, bool> newBuildingState) {
        var index = GameMetaStateComponentsLookup.ContentNotYetSeenState;
        var component = CreateComponent<Code.Features.ContentNotYetSeenState>(index);
        component.BuildingState = newBuildingState;
        AddComponent(index, component);
    }

    /// <summary>
    /// To change one entry, pass the updated dictionary through here so replaced-event listeners on
    /// slot 1 fire; editing the stored dictionary in place raises no entity event.
    /// </summary>
    public void ReplaceContentNotYetSeenState(System.Collections.Generic.Dictionary<Code.Features.BuildingType, bool> newBuildingState) {
        var index = GameMetaStateComponentsLookup.ContentNotYetSeenState;
        var component = CreateComponent<Code.Features.ContentNotYetSeenState>(index);
        component.BuildingState = newBuildingState;
        ReplaceComponent(index, component);
    }

    public void RemoveContentNotYetSeenState() {
        RemoveComponent(GameMetaStateComponentsLookup.ContentNotYetSeenState);
    }

    /// <summary>
    /// The pooled instance's BuildingState may be left over from a previous use; assign it before
    /// attaching.
    /// </summary>
    public Code.Features.ContentNotYetSeenState CreateContentNotYetSeenState() {
        return CreateComponent<Code.Features.ContentNotYetSeenState>(GameMetaStateComponentsLookup.ContentNotYetSeenState);
    }

    public void AddContentNotYetSeenState(Code.Features.ContentNotYetSeenState _component) {
        AddComponent(GameMetaStateComponentsLookup.ContentNotYetSeenState, _component);
    }

    public void ReplaceContentNotYetSeenState(Code.Features.ContentNotYetSeenState _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.ContentNotYetSeenState, _component);
    }

    /// <summary>
    /// Slot 3 holds a single int Value; the getter throws when hasMaxLand is false.
    /// </summary>
    public Code.Features.MaxLand maxLand { get { return (Code.Features.MaxLand)GetComponent(GameMetaStateComponentsLookup.MaxLand); } }
    public bool hasMaxLand { get { return HasComponent(GameMetaStateComponentsLookup.MaxLand); } }

    /// <summary>
    /// Example: on a fresh entity AddMaxLand(5) fills slot 3 with Value 5; a second AddMaxLand then
    /// throws, while ReplaceMaxLand(6) leaves Value 6.
    /// </summary>
    public void AddMaxLand(int newValue) {
        var index = GameMetaStateComponentsLookup.MaxLand;
        var component = CreateComponent<Code.Features.MaxLand>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMaxLand(int newValue) {
        var index = GameMetaStateComponentsLookup.MaxLand;
        var component = CreateComponent<Code.Features.MaxLand>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMaxLand() {
        RemoveComponent(GameMetaStateComponentsLookup.MaxLand);
    }

    /// <summary>
    /// Value on a reused instance is whatever the last user left, not necessarily 0.
    /// </summary>
    public Code.Features.MaxLand CreateMaxLand() {
        return CreateComponent<Code.Features.MaxLand>(GameMetaStateComponentsLookup.MaxLand);
    }

    public void AddMaxLand(Code.Features.MaxLand _component) {
        AddComponent(GameMetaStateComponentsLookup.MaxLand, _component);
    }

    public void ReplaceMaxLand(Code.Features.MaxLand _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.MaxLand, _component);
    }

    /// <summary>
    /// The property and slot are named Prestige while the stored type is PrestigeComponent; the
    /// slot index is 4.
    /// </summary>
    public Code.Features.PrestigeComponent prestige { get { return (Code.Features.PrestigeComponent)GetComponent(GameMetaStateComponentsLookup.Prestige); } }
    public bool hasPrestige { get { return HasComponent(GameMetaStateComponentsLookup.Prestige); } }

    /// <summary>
    /// Value is a double, so fractional amounts pass through unrounded, unlike the int-valued slots
    /// such as MaxLand and Resets.
    /// </summary>
    public void AddPrestige(double newValue) {
        var index = GameMetaStateComponentsLookup.Prestige;
        var component = CreateComponent<Code.Features.PrestigeComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Raises the replaced event even when newValue equals the current Value, since no comparison
    /// is made here.
    /// </summary>
    public void ReplacePrestige(double newValue) {
        var index = GameMetaStateComponentsLookup.Prestige;
        var component = CreateComponent<Code.Features.PrestigeComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePrestige() {
        RemoveComponent(GameMetaStateComponentsLookup.Prestige);
    }

    public Code.Features.PrestigeComponent CreatePrestige() {
        return CreateComponent<Code.Features.PrestigeComponent>(GameMetaStateComponentsLookup.Prestige);
    }

    public void AddPrestige(Code.Features.PrestigeComponent _component) {
        AddComponent(GameMetaStateComponentsLookup.Prestige, _component);
    }

    public void ReplacePrestige(Code.Features.PrestigeComponent _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.Prestige, _component);
    }

    /// <summary>
    /// Slot 5 keeps its strings in ActiveSteps; the getter throws when hasQuestActiveStepState is
    /// false.
    /// </summary>
    public Code.Features.Quests.QuestActiveStepState questActiveStepState { get { return (Code.Features.Quests.QuestActiveStepState)GetComponent(GameMetaStateComponentsLookup.QuestActiveStepState); } }
    public bool hasQuestActiveStepState { get { return HasComponent(GameMetaStateComponentsLookup.QuestActiveStepState); } }

    /// <summary>
    /// Adding or removing strings in ActiveSteps directly raises no entity event; to notify
    /// listeners, pass a new list through ReplaceQuestActiveStepState.
    /// </summary>
    public void AddQuestActiveStepState(System.Collections.Generic.List<string> newActiveSteps) {
        var index = GameMetaStateComponentsLookup.QuestActiveStepState;
        var component = CreateComponent<Code.Features.Quests.QuestActiveStepState>(index);
        component.ActiveSteps = newActiveSteps;
        AddComponent(index, component);
    }

    /// <summary>
    /// Usable before or after the first Add, because Entitas adds the component when the slot is
    /// empty.
    /// </summary>
    public void ReplaceQuestActiveStepState(System.Collections.Generic.List<string> newActiveSteps) {
        var index = GameMetaStateComponentsLookup.QuestActiveStepState;
        var component = CreateComponent<Code.Features.Quests.QuestActiveStepState>(index);
        component.ActiveSteps = newActiveSteps;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestActiveStepState() {
        RemoveComponent(GameMetaStateComponentsLookup.QuestActiveStepState);
    }

    public Code.Features.Quests.QuestActiveStepState CreateQuestActiveStepState() {
        return CreateComponent<Code.Features.Quests.QuestActiveStepState>(GameMetaStateComponentsLookup.QuestActiveStepState);
    }

    public void AddQuestActiveStepState(Code.Features.Quests.QuestActiveStepState _component) {
        AddComponent(GameMetaStateComponentsLookup.QuestActiveStepState, _component);
    }

    public void ReplaceQuestActiveStepState(Code.Features.Quests.QuestActiveStepState _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.QuestActiveStepState, _component);
    }

    /// <summary>
    /// Slot 6 holds CompletedQuests separately from the active steps, so either slot can be added,
    /// replaced or removed without touching the other.
    /// </summary>
    public Code.Features.Quests.QuestCompletedState questCompletedState { get { return (Code.Features.Quests.QuestCompletedState)GetComponent(GameMetaStateComponentsLookup.QuestCompletedState); } }
    public bool hasQuestCompletedState { get { return HasComponent(GameMetaStateComponentsLookup.QuestCompletedState); } }

    /// <summary>
    /// Nothing here checks the list for duplicate or empty strings.
    /// </summary>
    public void AddQuestCompletedState(System.Collections.Generic.List<string> newCompletedQuests) {
        var index = GameMetaStateComponentsLookup.QuestCompletedState;
        var component = CreateComponent<Code.Features.Quests.QuestCompletedState>(index);
        component.CompletedQuests = newCompletedQuests;
        AddComponent(index, component);
    }

    public void ReplaceQuestCompletedState(System.Collections.Generic.List<string> newCompletedQuests) {
        var index = GameMetaStateComponentsLookup.QuestCompletedState;
        var component = CreateComponent<Code.Features.Quests.QuestCompletedState>(index);
        component.CompletedQuests = newCompletedQuests;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestCompletedState() {
        RemoveComponent(GameMetaStateComponentsLookup.QuestCompletedState);
    }

    public Code.Features.Quests.QuestCompletedState CreateQuestCompletedState() {
        return CreateComponent<Code.Features.Quests.QuestCompletedState>(GameMetaStateComponentsLookup.QuestCompletedState);
    }

    public void AddQuestCompletedState(Code.Features.Quests.QuestCompletedState _component) {
        AddComponent(GameMetaStateComponentsLookup.QuestCompletedState, _component);
    }

    public void ReplaceQuestCompletedState(Code.Features.Quests.QuestCompletedState _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.QuestCompletedState, _component);
    }

    public Code.Features.Quests.QuestVersion questVersion { get { return (Code.Features.Quests.QuestVersion)GetComponent(GameMetaStateComponentsLookup.QuestVersion); } }
    public bool hasQuestVersion { get { return HasComponent(GameMetaStateComponentsLookup.QuestVersion); } }

    /// <summary>
    /// Nothing here compares newValue with an earlier version; any int is stored.
    /// </summary>
    public void AddQuestVersion(int newValue) {
        var index = GameMetaStateComponentsLookup.QuestVersion;
        var component = CreateComponent<Code.Features.Quests.QuestVersion>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestVersion(int newValue) {
        var index = GameMetaStateComponentsLookup.QuestVersion;
        var component = CreateComponent<Code.Features.Quests.QuestVersion>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// After removal hasQuestVersion stays false until an Add or Replace fills slot 7 again.
    /// </summary>
    public void RemoveQuestVersion() {
        RemoveComponent(GameMetaStateComponentsLookup.QuestVersion);
    }

    public Code.Features.Quests.QuestVersion CreateQuestVersion() {
        return CreateComponent<Code.Features.Quests.QuestVersion>(GameMetaStateComponentsLookup.QuestVersion);
    }

    public void AddQuestVersion(Code.Features.Quests.QuestVersion _component) {
        AddComponent(GameMetaStateComponentsLookup.QuestVersion, _component);
    }

    public void ReplaceQuestVersion(Code.Features.Quests.QuestVersion _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.QuestVersion, _component);
    }

    public Code.Features.Resets resets { get { return (Code.Features.Resets)GetComponent(GameMetaStateComponentsLookup.Resets); } }
    public bool hasResets { get { return HasComponent(GameMetaStateComponentsLookup.Resets); } }

    /// <summary>
    /// Use Add only for the first value; to count up, read resets.Value and replace it, e.g. Value
    /// 2 becomes ReplaceResets(3).
    /// </summary>
    public void AddResets(int newValue) {
        var index = GameMetaStateComponentsLookup.Resets;
        var component = CreateComponent<Code.Features.Resets>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceResets(int newValue) {
        var index = GameMetaStateComponentsLookup.Resets;
        var component = CreateComponent<Code.Features.Resets>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveResets() {
        RemoveComponent(GameMetaStateComponentsLookup.Resets);
    }

    public Code.Features.Resets CreateResets() {
        return CreateComponent<Code.Features.Resets>(GameMetaStateComponentsLookup.Resets);
    }

    public void AddResets(Code.Features.Resets _component) {
        AddComponent(GameMetaStateComponentsLookup.Resets, _component);
    }

    public void ReplaceResets(Code.Features.Resets _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.Resets, _component);
    }

    /// <summary>
    /// SaveGameInfo occupies index 2 even though its members come last here; only the lookup
    /// constant decides the slot.
    /// </summary>
    public Code.Features.LoadSave.SaveGameInfo saveGameInfo { get { return (Code.Features.LoadSave.SaveGameInfo)GetComponent(GameMetaStateComponentsLookup.SaveGameInfo); } }
    public bool hasSaveGameInfo { get { return HasComponent(GameMetaStateComponentsLookup.SaveGameInfo); } }

    /// <summary>
    /// All five fields are written before AddComponent, so listeners see SaveStart, both initial
    /// versions and the Dirty and Dm flags together.
    /// </summary>
    public void AddSaveGameInfo(System.DateTimeOffset newSaveStart, int newInitialBuildVersion, string newInitialAppVersion, bool newDirty, bool newDm) {
        var index = GameMetaStateComponentsLookup.SaveGameInfo;
        var component = CreateComponent<Code.Features.LoadSave.SaveGameInfo>(index);
        component.SaveStart = newSaveStart;
        component.InitialBuildVersion = newInitialBuildVersion;
        component.InitialAppVersion = newInitialAppVersion;
        component.Dirty = newDirty;
        component.Dm = newDm;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing one flag still takes all five values: read saveGameInfo first and pass its other
    /// fields through, e.g. ReplaceSaveGameInfo(s.SaveStart, s.InitialBuildVersion,
    /// s.InitialAppVersion, true, s.Dm) sets Dirty.
    /// </summary>
    public void ReplaceSaveGameInfo(System.DateTimeOffset newSaveStart, int newInitialBuildVersion, string newInitialAppVersion, bool newDirty, bool newDm) {
        var index = GameMetaStateComponentsLookup.SaveGameInfo;
        var component = CreateComponent<Code.Features.LoadSave.SaveGameInfo>(index);
        component.SaveStart = newSaveStart;
        component.InitialBuildVersion = newInitialBuildVersion;
        component.InitialAppVersion = newInitialAppVersion;
        component.Dirty = newDirty;
        component.Dm = newDm;
        ReplaceComponent(index, component);
    }

    public void RemoveSaveGameInfo() {
        RemoveComponent(GameMetaStateComponentsLookup.SaveGameInfo);
    }

    /// <summary>
    /// A reused instance can carry another save's SaveStart or version values, so assign every
    /// field before attaching it.
    /// </summary>
    public Code.Features.LoadSave.SaveGameInfo CreateSaveGameInfo() {
        return CreateComponent<Code.Features.LoadSave.SaveGameInfo>(GameMetaStateComponentsLookup.SaveGameInfo);
    }

    public void AddSaveGameInfo(Code.Features.LoadSave.SaveGameInfo _component) {
        AddComponent(GameMetaStateComponentsLookup.SaveGameInfo, _component);
    }

    /// <summary>
    /// Passing back the instance already stored, after editing its fields, raises the replaced
    /// event without sending it to the pool; this is how in-place edits reach listeners.
    /// </summary>
    public void ReplaceSaveGameInfo(Code.Features.LoadSave.SaveGameInfo _component) {
        ReplaceComponent(GameMetaStateComponentsLookup.SaveGameInfo, _component);
    }
}
