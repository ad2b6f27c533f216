/*
 * Gives an event entity typed access to its components, each kept at a fixed integer slot, 0
 * through 19, in the Entitas component array. Component types that carry fields get a getter, a
 * has-check, and Add, Replace, Remove and Create methods. The field-taking Add and Replace
 * overloads first take an instance from CreateComponent, fill every field, then attach it. Three
 * field-less markers, at slots 0, 8 and 15, appear instead as bool properties backed by one shared
 * static instance each. Every member ends in the base Entity's HasComponent, GetComponent,
 * AddComponent, ReplaceComponent or RemoveComponent, so the literal slot number is the only link
 * between a member and its component type.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Features.ClaimLandEffect;
using Code.Features.LoadSave;
using Code.Systems.Input;
using Gamelogic.Grids2;

/// <summary>
/// Each component type's getter, has-check, Add, Replace, Remove and Create members must use the
/// same literal index, and no two types may share an index. If they drift apart, the cast in a
/// getter fails at run time, or one event silently overwrites another.
/// </summary>
public sealed class GameEventsEntity : Entitas.Entity {

    /// <summary>
    /// Reads true when slot 0 is occupied. The setter compares the new value with the current state
    /// first, so setting true twice, or false on an entity without the marker, does nothing.
    /// Without that check the call would reach AddComponent on an occupied slot or RemoveComponent
    /// on an empty one, and Entitas throws in both cases.
    /// </summary>
    public bool isApplyFastforwardResultEvent {
        get { return HasComponent(0); }
        set {
            if (value != isApplyFastforwardResultEvent) {
                if (value) {
                    // Attaches the shared static instance rather than a freshly created one. The
                    // marker has no fields, so one object can stand for it on every entity.
                    AddComponent(0, applyFastforwardResultEventComponent);
                } else {
                    RemoveComponent(0);
                }
            }
        }
    }

    /// <summary>
    /// Static readonly, so every entity that sets isApplyFastforwardResultEvent holds this same
    /// object at slot 0.
    /// </summary>
    static readonly ApplyFastforwardResultEvent applyFastforwardResultEventComponent =
        new ApplyFastforwardResultEvent();
    /// <summary>
    /// Casts whatever sits at slot 19. Entitas throws when the slot is empty, so check
    /// hasBoostLevelChangedEvent first when the event may be absent.
    /// </summary>
    public BoostLevelChangedEvent boostLevelChangedEvent { get { return (BoostLevelChangedEvent)GetComponent(19); } }
    public bool hasBoostLevelChangedEvent { get { return HasComponent(19); } }

    /// <summary>
    /// CreateComponent can hand back a reused instance from the slot's pool, so both fields are
    /// assigned on every call before attaching. AddComponent throws if slot 19 is already filled;
    /// use ReplaceBoostLevelChangedEvent when the event may already be present.
    /// </summary>
    public void AddBoostLevelChangedEvent(GameEntity newCell, int newBoostLevelUnlocked) {
        var index = 19;
        var component = (BoostLevelChangedEvent)CreateComponent(index, typeof(BoostLevelChangedEvent));
        component.Cell = newCell;
        component.BoostLevelUnlocked = newBoostLevelUnlocked;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not slot 19 is filled, because ReplaceComponent adds when the slot is empty
    /// and swaps in the new instance otherwise. Use it when the same entity may raise this event
    /// again before a listener removes it.
    /// </summary>
    public void ReplaceBoostLevelChangedEvent(GameEntity newCell, int newBoostLevelUnlocked) {
        var index = 19;
        var component = (BoostLevelChangedEvent)CreateComponent(index, typeof(BoostLevelChangedEvent));
        component.Cell = newCell;
        component.BoostLevelUnlocked = newBoostLevelUnlocked;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if slot 19 is empty, so guard with hasBoostLevelChangedEvent when unsure.
    /// </summary>
    public void RemoveBoostLevelChangedEvent() {
        RemoveComponent(19);
    }

    /// <summary>
    /// Returns an instance that is not yet attached, and its fields may still hold earlier values.
    /// Set Cell and BoostLevelUnlocked before passing it to the component-taking Add or Replace
    /// overload.
    /// </summary>
    public BoostLevelChangedEvent CreateBoostLevelChangedEvent() {
        return (BoostLevelChangedEvent)CreateComponent(19, typeof(BoostLevelChangedEvent));
    }

    /// <summary>
    /// Attaches a caller-built component exactly as given, with no field set here; the same
    /// occupied-slot rule as the field-taking overload applies.
    /// </summary>
    public void AddBoostLevelChangedEvent(BoostLevelChangedEvent _component) {
        AddComponent(19, _component);
    }

    public void ReplaceBoostLevelChangedEvent(BoostLevelChangedEvent _component) {
        ReplaceComponent(19, _component);
    }
    /// <summary>
    /// Slot 1. The getter throws on an empty slot, the same as every other getter in this class.
    /// </summary>
    public BuildEvent buildEvent { get { return (BuildEvent)GetComponent(1); } }
    public bool hasBuildEvent { get { return HasComponent(1); } }

    /// <summary>
    /// Example: AddBuildEvent(t, p, 2) on an entity without slot 1 leaves hasBuildEvent true and
    /// buildEvent.NewLevel at 2. A second AddBuildEvent on that entity throws, while
    /// ReplaceBuildEvent(t, p, 3) would leave NewLevel at 3.
    /// </summary>
    public void AddBuildEvent(BuildingType newType, GridPoint2 newPosition, int newNewLevel) {
        var index = 1;
        var component = (BuildEvent)CreateComponent(index, typeof(BuildEvent));
        component.Type = newType;
        component.Position = newPosition;
        component.NewLevel = newNewLevel;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a whole new component instead of editing the attached one, so readers holding the
    /// previous buildEvent reference do not see the new values through it.
    /// </summary>
    public void ReplaceBuildEvent(BuildingType newType, GridPoint2 newPosition, int newNewLevel) {
        var index = 1;
        var component = (BuildEvent)CreateComponent(index, typeof(BuildEvent));
        component.Type = newType;
        component.Position = newPosition;
        component.NewLevel = newNewLevel;
        ReplaceComponent(index, component);
    }

    public void RemoveBuildEvent() {
        RemoveComponent(1);
    }

    /// <summary>
    /// Unattached pooled instance; fill Type, Position and NewLevel before handing it to
    /// AddBuildEvent or ReplaceBuildEvent.
    /// </summary>
    public BuildEvent CreateBuildEvent() {
        return (BuildEvent)CreateComponent(1, typeof(BuildEvent));
    }

    public void AddBuildEvent(BuildEvent _component) {
        AddComponent(1, _component);
    }

    public void ReplaceBuildEvent(BuildEvent _component) {
        ReplaceComponent(1, _component);
    }
    public ClaimLandEffectEvent claimLandEffectEvent { get { return (ClaimLandEffectEvent)GetComponent(2); } }
    public bool hasClaimLandEffectEvent { get { return HasComponent(2); } }

    /// <summary>
    /// Stores the GameEntity reference itself, not a snapshot, so reading claimLandEffectEvent.Cell
    /// later reflects the cell entity's state at read time rather than when the event was raised.
    /// </summary>
    public void AddClaimLandEffectEvent(GameEntity newCell) {
        var index = 2;
        var component = (ClaimLandEffectEvent)CreateComponent(index, typeof(ClaimLandEffectEvent));
        component.Cell = newCell;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces only the Cell reference at slot 2. A missing component is added rather than
    /// reported.
    /// </summary>
    public void ReplaceClaimLandEffectEvent(GameEntity newCell) {
        var index = 2;
        var component = (ClaimLandEffectEvent)CreateComponent(index, typeof(ClaimLandEffectEvent));
        component.Cell = newCell;
        ReplaceComponent(index, component);
    }

    public void RemoveClaimLandEffectEvent() {
        RemoveComponent(2);
    }

    public ClaimLandEffectEvent CreateClaimLandEffectEvent() {
        return (ClaimLandEffectEvent)CreateComponent(2, typeof(ClaimLandEffectEvent));
    }

    public void AddClaimLandEffectEvent(ClaimLandEffectEvent _component) {
        AddComponent(2, _component);
    }

    public void ReplaceClaimLandEffectEvent(ClaimLandEffectEvent _component) {
        ReplaceComponent(2, _component);
    }
    /// <summary>
    /// Slot 3 holds the fast-forward payload; the marker at slot 0 is a separate component and is
    /// set and cleared independently of this one.
    /// </summary>
    public FastforwardResultEvent fastforwardResultEvent { get { return (FastforwardResultEvent)GetComponent(3); } }
    public bool hasFastforwardResultEvent { get { return HasComponent(3); } }

    /// <summary>
    /// The list and dictionary are stored by reference, not copied. If a caller keeps changing
    /// newResourcesGained or newResourcesProducedPerCell after this call, readers of
    /// fastforwardResultEvent see those changes. A null argument is stored as null, because nothing
    /// here checks it.
    /// </summary>
    public void AddFastforwardResultEvent(List<double> newResourcesGained, Dictionary<GridPoint2, List<double>> newResourcesProducedPerCell, float newTimespanSeconds, bool newIsDoubleActive) {
        var index = 3;
        var component = (FastforwardResultEvent)CreateComponent(index, typeof(FastforwardResultEvent));
        component.ResourcesGained = newResourcesGained;
        component.ResourcesProducedPerCell = newResourcesProducedPerCell;
        component.TimespanSeconds = newTimespanSeconds;
        component.IsDoubleActive = newIsDoubleActive;
        AddComponent(index, component);
    }

    /// <summary>
    /// Same four fields as the Add form, so a later fast-forward result fully supersedes an earlier
    /// one still sitting at slot 3.
    /// </summary>
    public void ReplaceFastforwardResultEvent(List<double> newResourcesGained, Dictionary<GridPoint2, List<double>> newResourcesProducedPerCell, float newTimespanSeconds, bool newIsDoubleActive) {
        var index = 3;
        var component = (FastforwardResultEvent)CreateComponent(index, typeof(FastforwardResultEvent));
        component.ResourcesGained = newResourcesGained;
        component.ResourcesProducedPerCell = newResourcesProducedPerCell;
        component.TimespanSeconds = newTimespanSeconds;
        component.IsDoubleActive = newIsDoubleActive;
        ReplaceComponent(index, component);
    }

    public void RemoveFastforwardResultEvent() {
        RemoveComponent(3);
    }

    public FastforwardResultEvent CreateFastforwardResultEvent() {
        return (FastforwardResultEvent)CreateComponent(3, typeof(FastforwardResultEvent));
    }

    public void AddFastforwardResultEvent(FastforwardResultEvent _component) {
        AddComponent(3, _component);
    }

    public void ReplaceFastforwardResultEvent(FastforwardResultEvent _component) {
        ReplaceComponent(3, _component);
    }
    /// <summary>
    /// Slot 4, whose only field is a double count of seconds.
    /// </summary>
    public GameLoadedEvent gameLoadedEvent { get { return (GameLoadedEvent)GetComponent(4); } }
    public bool hasGameLoadedEvent { get { return HasComponent(4); } }

    /// <summary>
    /// Stores the value as given, with no range check: a negative or zero RealtimeSecondsSinceSave
    /// passes through unchanged to whatever reads the event.
    /// </summary>
    public void AddGameLoadedEvent(double newRealtimeSecondsSinceSave) {
        var index = 4;
        var component = (GameLoadedEvent)CreateComponent(index, typeof(GameLoadedEvent));
        component.RealtimeSecondsSinceSave = newRealtimeSecondsSinceSave;
        AddComponent(index, component);
    }

    public void ReplaceGameLoadedEvent(double newRealtimeSecondsSinceSave) {
        var index = 4;
        var component = (GameLoadedEvent)CreateComponent(index, typeof(GameLoadedEvent));
        component.RealtimeSecondsSinceSave = newRealtimeSecondsSinceSave;
        ReplaceComponent(index, component);
    }

    public void RemoveGameLoadedEvent() {
        RemoveComponent(4);
    }

    public GameLoadedEvent CreateGameLoadedEvent() {
        return (GameLoadedEvent)CreateComponent(4, typeof(GameLoadedEvent));
    }

    public void AddGameLoadedEvent(GameLoadedEvent _component) {
        AddComponent(4, _component);
    }

    public void ReplaceGameLoadedEvent(GameLoadedEvent _component) {
        ReplaceComponent(4, _component);
    }
    /// <summary>
    /// Slot 5. The component carries the saved data in two forms.
    /// </summary>
    public GameSavedEvent gameSavedEvent { get { return (GameSavedEvent)GetComponent(5); } }
    public bool hasGameSavedEvent { get { return HasComponent(5); } }

    /// <summary>
    /// The string and the SaveGame object are stored side by side. Nothing here checks that they
    /// describe the same state; each is kept as passed.
    /// </summary>
    public void AddGameSavedEvent(string newSaveData, SaveGame newInputData) {
        var index = 5;
        var component = (GameSavedEvent)CreateComponent(index, typeof(GameSavedEvent));
        component.SaveData = newSaveData;
        component.InputData = newInputData;
        AddComponent(index, component);
    }

    public void ReplaceGameSavedEvent(string newSaveData, SaveGame newInputData) {
        var index = 5;
        var component = (GameSavedEvent)CreateComponent(index, typeof(GameSavedEvent));
        component.SaveData = newSaveData;
        component.InputData = newInputData;
        ReplaceComponent(index, component);
    }

    public void RemoveGameSavedEvent() {
        RemoveComponent(5);
    }

    public GameSavedEvent CreateGameSavedEvent() {
        return (GameSavedEvent)CreateComponent(5, typeof(GameSavedEvent));
    }

    public void AddGameSavedEvent(GameSavedEvent _component) {
        AddComponent(5, _component);
    }

    public void ReplaceGameSavedEvent(GameSavedEvent _component) {
        ReplaceComponent(5, _component);
    }
    public LoadCustomGameEvent loadCustomGameEvent { get { return (LoadCustomGameEvent)GetComponent(6); } }
    public bool hasLoadCustomGameEvent { get { return HasComponent(6); } }

    /// <summary>
    /// Slot 6 carries only a save string. It is kept as given, and nothing is parsed or validated
    /// here.
    /// </summary>
    public void AddLoadCustomGameEvent(string newSaveData) {
        var index = 6;
        var component = (LoadCustomGameEvent)CreateComponent(index, typeof(LoadCustomGameEvent));
        component.SaveData = newSaveData;
        AddComponent(index, component);
    }

    public void ReplaceLoadCustomGameEvent(string newSaveData) {
        var index = 6;
        var component = (LoadCustomGameEvent)CreateComponent(index, typeof(LoadCustomGameEvent));
        component.SaveData = newSaveData;
        ReplaceComponent(index, component);
    }

    public void RemoveLoadCustomGameEvent() {
        RemoveComponent(6);
    }

    public LoadCustomGameEvent CreateLoadCustomGameEvent() {
        return (LoadCustomGameEvent)CreateComponent(6, typeof(LoadCustomGameEvent));
    }

    public void AddLoadCustomGameEvent(LoadCustomGameEvent _component) {
        AddComponent(6, _component);
    }

    public void ReplaceLoadCustomGameEvent(LoadCustomGameEvent _component) {
        ReplaceComponent(6, _component);
    }

    /// <summary>
    /// Marker at slot 8, guarded like isApplyFastforwardResultEvent. For example, setting it false
    /// on an entity that never had it leaves the entity untouched instead of throwing.
    /// </summary>
    public bool isResetGameEvent {
        get { return HasComponent(8); }
        set {
            if (value != isResetGameEvent) {
                if (value) {
                    AddComponent(8, resetGameEventComponent);
                } else {
                    RemoveComponent(8);
                }
            }
        }
    }

    /// <summary>
    /// The one instance shared by every entity carrying the reset marker.
    /// </summary>
    static readonly ResetGameEvent resetGameEventComponent =
        new ResetGameEvent();
    public ResourceGeneratedEvent resourceGeneratedEvent { get { return (ResourceGeneratedEvent)GetComponent(9); } }
    public bool hasResourceGeneratedEvent { get { return HasComponent(9); } }

    /// <summary>
    /// Same Type, Amount and Position shape as the spent and stored events. Because the slots are
    /// 9, 10 and 12, one entity can carry all three at once without one replacing another.
    /// </summary>
    public void AddResourceGeneratedEvent(ResourceType newType, double newAmount, GridPoint2 newPosition) {
        var index = 9;
        var component = (ResourceGeneratedEvent)CreateComponent(index, typeof(ResourceGeneratedEvent));
        component.Type = newType;
        component.Amount = newAmount;
        component.Position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// The amount is a double taken as given; a negative or zero amount is not rejected here.
    /// </summary>
    public void ReplaceResourceGeneratedEvent(ResourceType newType, double newAmount, GridPoint2 newPosition) {
        var index = 9;
        var component = (ResourceGeneratedEvent)CreateComponent(index, typeof(ResourceGeneratedEvent));
        component.Type = newType;
        component.Amount = newAmount;
        component.Position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceGeneratedEvent() {
        RemoveComponent(9);
    }

    public ResourceGeneratedEvent CreateResourceGeneratedEvent() {
        return (ResourceGeneratedEvent)CreateComponent(9, typeof(ResourceGeneratedEvent));
    }

    public void AddResourceGeneratedEvent(ResourceGeneratedEvent _component) {
        AddComponent(9, _component);
    }

    public void ReplaceResourceGeneratedEvent(ResourceGeneratedEvent _component) {
        ReplaceComponent(9, _component);
    }
    public ResourceSpentEvent resourceSpentEvent { get { return (ResourceSpentEvent)GetComponent(10); } }
    public bool hasResourceSpentEvent { get { return HasComponent(10); } }

    /// <summary>
    /// Slot 10. Add throws if a spent event is already attached, so use ReplaceResourceSpentEvent
    /// to overwrite an unconsumed one.
    /// </summary>
    public void AddResourceSpentEvent(ResourceType newType, double newAmount, GridPoint2 newPosition) {
        var index = 10;
        var component = (ResourceSpentEvent)CreateComponent(index, typeof(ResourceSpentEvent));
        component.Type = newType;
        component.Amount = newAmount;
        component.Position = newPosition;
        AddComponent(index, component);
    }

    public void ReplaceResourceSpentEvent(ResourceType newType, double newAmount, GridPoint2 newPosition) {
        var index = 10;
        var component = (ResourceSpentEvent)CreateComponent(index, typeof(ResourceSpentEvent));
        component.Type = newType;
        component.Amount = newAmount;
        component.Position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceSpentEvent() {
        RemoveComponent(10);
    }

    public ResourceSpentEvent CreateResourceSpentEvent() {
        return (ResourceSpentEvent)CreateComponent(10, typeof(ResourceSpentEvent));
    }

    public void AddResourceSpentEvent(ResourceSpentEvent _component) {
        AddComponent(10, _component);
    }

    public void ReplaceResourceSpentEvent(ResourceSpentEvent _component) {
        ReplaceComponent(10, _component);
    }
    /// <summary>
    /// Slot 11 pairs a list of doubles with a grid position.
    /// </summary>
    public ResourceStorageDelta resourceStorageDelta { get { return (ResourceStorageDelta)GetComponent(11); } }
    public bool hasResourceStorageDelta { get { return HasComponent(11); } }

    /// <summary>
    /// newData is stored by reference. Later edits to that list by the caller appear in
    /// resourceStorageDelta.Data. This method does not check the list's length or contents.
    /// </summary>
    public void AddResourceStorageDelta(List<double> newData, GridPoint2 newPosition) {
        var index = 11;
        var component = (ResourceStorageDelta)CreateComponent(index, typeof(ResourceStorageDelta));
        component.Data = newData;
        component.Position = newPosition;
        AddComponent(index, component);
    }

    public void ReplaceResourceStorageDelta(List<double> newData, GridPoint2 newPosition) {
        var index = 11;
        var component = (ResourceStorageDelta)CreateComponent(index, typeof(ResourceStorageDelta));
        component.Data = newData;
        component.Position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceStorageDelta() {
        RemoveComponent(11);
    }

    public ResourceStorageDelta CreateResourceStorageDelta() {
        return (ResourceStorageDelta)CreateComponent(11, typeof(ResourceStorageDelta));
    }

    public void AddResourceStorageDelta(ResourceStorageDelta _component) {
        AddComponent(11, _component);
    }

    public void ReplaceResourceStorageDelta(ResourceStorageDelta _component) {
        ReplaceComponent(11, _component);
    }
    public ResourceStoredEvent resourceStoredEvent { get { return (ResourceStoredEvent)GetComponent(12); } }
    public bool hasResourceStoredEvent { get { return HasComponent(12); } }

    /// <summary>
    /// Slot 12. Like the other field-taking Adds, it assigns every field on each call so no stale
    /// pooled value survives.
    /// </summary>
    public void AddResourceStoredEvent(ResourceType newType, double newAmount, GridPoint2 newPosition) {
        var index = 12;
        var component = (ResourceStoredEvent)CreateComponent(index, typeof(ResourceStoredEvent));
        component.Type = newType;
        component.Amount = newAmount;
        component.Position = newPosition;
        AddComponent(index, component);
    }

    public void ReplaceResourceStoredEvent(ResourceType newType, double newAmount, GridPoint2 newPosition) {
        var index = 12;
        var component = (ResourceStoredEvent)CreateComponent(index, typeof(ResourceStoredEvent));
        component.Type = newType;
        component.Amount = newAmount;
        component.Position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceStoredEvent() {
        RemoveComponent(12);
    }

    public ResourceStoredEvent CreateResourceStoredEvent() {
        return (ResourceStoredEvent)CreateComponent(12, typeof(ResourceStoredEvent));
    }

    public void AddResourceStoredEvent(ResourceStoredEvent _component) {
        AddComponent(12, _component);
    }

    public void ReplaceResourceStoredEvent(ResourceStoredEvent _component) {
        ReplaceComponent(12, _component);
    }
    public ResourceTransferEvent resourceTransferEvent { get { return (ResourceTransferEvent)GetComponent(13); } }
    public bool hasResourceTransferEvent { get { return HasComponent(13); } }

    /// <summary>
    /// All five fields are set from the arguments in one call. Source and Destination are stored
    /// independently, and nothing here requires them to differ.
    /// </summary>
    public void AddResourceTransferEvent(double newAmount, bool newSplit, ResourceType newType, GridPoint2 newSource, GridPoint2 newDestination) {
        var index = 13;
        var component = (ResourceTransferEvent)CreateComponent(index, typeof(ResourceTransferEvent));
        component.Amount = newAmount;
        component.Split = newSplit;
        component.Type = newType;
        component.Source = newSource;
        component.Destination = newDestination;
        AddComponent(index, component);
    }

    /// <summary>
    /// Overwrites all five transfer fields at once; the previous transfer at slot 13, if any, is no
    /// longer reachable through this entity.
    /// </summary>
    public void ReplaceResourceTransferEvent(double newAmount, bool newSplit, ResourceType newType, GridPoint2 newSource, GridPoint2 newDestination) {
        var index = 13;
        var component = (ResourceTransferEvent)CreateComponent(index, typeof(ResourceTransferEvent));
        component.Amount = newAmount;
        component.Split = newSplit;
        component.Type = newType;
        component.Source = newSource;
        component.Destination = newDestination;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceTransferEvent() {
        RemoveComponent(13);
    }

    public ResourceTransferEvent CreateResourceTransferEvent() {
        return (ResourceTransferEvent)CreateComponent(13, typeof(ResourceTransferEvent));
    }

    public void AddResourceTransferEvent(ResourceTransferEvent _component) {
        AddComponent(13, _component);
    }

    public void ReplaceResourceTransferEvent(ResourceTransferEvent _component) {
        ReplaceComponent(13, _component);
    }
    /// <summary>
    /// Slot 14 with a single string field.
    /// </summary>
    public ResumeFromLocalNotificationEvent resumeFromLocalNotificationEvent { get { return (ResumeFromLocalNotificationEvent)GetComponent(14); } }
    public bool hasResumeFromLocalNotificationEvent { get { return HasComponent(14); } }

    /// <summary>
    /// The notification name is stored as given; null or empty strings are not rejected here.
    /// </summary>
    public void AddResumeFromLocalNotificationEvent(string newNotificationName) {
        var index = 14;
        var component = (ResumeFromLocalNotificationEvent)CreateComponent(index, typeof(ResumeFromLocalNotificationEvent));
        component.NotificationName = newNotificationName;
        AddComponent(index, component);
    }

    public void ReplaceResumeFromLocalNotificationEvent(string newNotificationName) {
        var index = 14;
        var component = (ResumeFromLocalNotificationEvent)CreateComponent(index, typeof(ResumeFromLocalNotificationEvent));
        component.NotificationName = newNotificationName;
        ReplaceComponent(index, component);
    }

    public void RemoveResumeFromLocalNotificationEvent() {
        RemoveComponent(14);
    }

    public ResumeFromLocalNotificationEvent CreateResumeFromLocalNotificationEvent() {
        return (ResumeFromLocalNotificationEvent)CreateComponent(14, typeof(ResumeFromLocalNotificationEvent));
    }

    public void AddResumeFromLocalNotificationEvent(ResumeFromLocalNotificationEvent _component) {
        AddComponent(14, _component);
    }

    public void ReplaceResumeFromLocalNotificationEvent(ResumeFromLocalNotificationEvent _component) {
        ReplaceComponent(14, _component);
    }

    /// <summary>
    /// Marker at slot 15 with the same guarded setter as the other markers. Toggling it to its
    /// current value is a no-op.
    /// </summary>
    public bool isShowRewardedAdRequest {
        get { return HasComponent(15); }
        set {
            if (value != isShowRewardedAdRequest) {
                if (value) {
                    AddComponent(15, showRewardedAdRequestComponent);
                } else {
                    RemoveComponent(15);
                }
            }
        }
    }

    /// <summary>
    /// Shared field-less instance used whenever isShowRewardedAdRequest is set true.
    /// </summary>
    static readonly ShowRewardedAdRequest showRewardedAdRequestComponent =
        new ShowRewardedAdRequest();
    public TickEvent tickEvent { get { return (TickEvent)GetComponent(16); } }
    public bool hasTickEvent { get { return HasComponent(16); } }

    /// <summary>
    /// Slot 16 stores one float as given; it is not clamped here.
    /// </summary>
    public void AddTickEvent(float newDeltaTime) {
        var index = 16;
        var component = (TickEvent)CreateComponent(index, typeof(TickEvent));
        component.DeltaTime = newDeltaTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Calling this every frame on the same entity is the form that never throws, whereas
    /// AddTickEvent throws once slot 16 is filled.
    /// </summary>
    public void ReplaceTickEvent(float newDeltaTime) {
        var index = 16;
        var component = (TickEvent)CreateComponent(index, typeof(TickEvent));
        component.DeltaTime = newDeltaTime;
        ReplaceComponent(index, component);
    }

    public void RemoveTickEvent() {
        RemoveComponent(16);
    }

    public TickEvent CreateTickEvent() {
        return (TickEvent)CreateComponent(16, typeof(TickEvent));
    }

    public void AddTickEvent(TickEvent _component) {
        AddComponent(16, _component);
    }

    public void ReplaceTickEvent(TickEvent _component) {
        ReplaceComponent(16, _component);
    }
    public TimeLeapEvent timeLeapEvent { get { return (TimeLeapEvent)GetComponent(17); } }
    public bool hasTimeLeapEvent { get { return HasComponent(17); } }

    /// <summary>
    /// Slot 17. The leap length is a double and is stored without any sign or range check.
    /// </summary>
    public void AddTimeLeapEvent(double newLeapTimeSeconds) {
        var index = 17;
        var component = (TimeLeapEvent)CreateComponent(index, typeof(TimeLeapEvent));
        component.LeapTimeSeconds = newLeapTimeSeconds;
        AddComponent(index, component);
    }

    public void ReplaceTimeLeapEvent(double newLeapTimeSeconds) {
        var index = 17;
        var component = (TimeLeapEvent)CreateComponent(index, typeof(TimeLeapEvent));
        component.LeapTimeSeconds = newLeapTimeSeconds;
        ReplaceComponent(index, component);
    }

    public void RemoveTimeLeapEvent() {
        RemoveComponent(17);
    }

    public TimeLeapEvent CreateTimeLeapEvent() {
        return (TimeLeapEvent)CreateComponent(17, typeof(TimeLeapEvent));
    }

    public void AddTimeLeapEvent(TimeLeapEvent _component) {
        AddComponent(17, _component);
    }

    public void ReplaceTimeLeapEvent(TimeLeapEvent _component) {
        ReplaceComponent(17, _component);
    }
    /// <summary>
    /// Slot 18 carries three floats.
    /// </summary>
    public Timestamp timestamp { get { return (Timestamp)GetComponent(18); } }
    public bool hasTimestamp { get { return HasComponent(18); } }

    /// <summary>
    /// The three floats are assigned independently. No relation among CreationTime, Offset and Time
    /// is computed or checked here; callers must pass values that already agree.
    /// </summary>
    public void AddTimestamp(float newCreationTime, float newOffset, float newTime) {
        var index = 18;
        var component = (Timestamp)CreateComponent(index, typeof(Timestamp));
        component.CreationTime = newCreationTime;
        component.Offset = newOffset;
        component.Time = newTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces all three timestamp fields together, so partial updates need the
    /// Create-then-Replace path with the other fields copied over.
    /// </summary>
    public void ReplaceTimestamp(float newCreationTime, float newOffset, float newTime) {
        var index = 18;
        var component = (Timestamp)CreateComponent(index, typeof(Timestamp));
        component.CreationTime = newCreationTime;
        component.Offset = newOffset;
        component.Time = newTime;
        ReplaceComponent(index, component);
    }

    public void RemoveTimestamp() {
        RemoveComponent(18);
    }

    public Timestamp CreateTimestamp() {
        return (Timestamp)CreateComponent(18, typeof(Timestamp));
    }

    public void AddTimestamp(Timestamp _component) {
        AddComponent(18, _component);
    }

    public void ReplaceTimestamp(Timestamp _component) {
        ReplaceComponent(18, _component);
    }

    /// <summary>
    /// Appears after slot 18 in the source but uses slot 7. Member order does not follow slot
    /// order, so search for the literal index rather than the nearby members when adding a
    /// component type.
    /// </summary>
    public WipeGameEvent wipeGameEvent { get { return (WipeGameEvent)GetComponent(7); } }
    public bool hasWipeGameEvent { get { return HasComponent(7); } }

    /// <summary>
    /// Stores the reason string at slot 7. Add throws if a wipe event is already attached.
    /// </summary>
    public void AddWipeGameEvent(string newReason) {
        var index = 7;
        var component = (WipeGameEvent)CreateComponent(index, typeof(WipeGameEvent));
        component.Reason = newReason;
        AddComponent(index, component);
    }

    public void ReplaceWipeGameEvent(string newReason) {
        var index = 7;
        var component = (WipeGameEvent)CreateComponent(index, typeof(WipeGameEvent));
        component.Reason = newReason;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws when slot 7 is empty; check hasWipeGameEvent first when the event may have
    /// already been removed.
    /// </summary>
    public void RemoveWipeGameEvent() {
        RemoveComponent(7);
    }

    public WipeGameEvent CreateWipeGameEvent() {
        return (WipeGameEvent)CreateComponent(7, typeof(WipeGameEvent));
    }

    public void AddWipeGameEvent(WipeGameEvent _component) {
        AddComponent(7, _component);
    }

    /// <summary>
    /// Attaches the caller's instance at slot 7, replacing any wipe event already present.
    /// </summary>
    public void ReplaceWipeGameEvent(WipeGameEvent _component) {
        ReplaceComponent(7, _component);
    }
}
