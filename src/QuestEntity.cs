/// <summary>
/// Extends an Entitas entity with typed accessors for the quest context's components. Each accessor
/// reaches its component through a fixed slot index taken from QuestComponentsLookup. Data
/// components get a getter, a has-check, value-based Add and Replace methods that fill a pooled
/// instance, a Remove, a Create that hands out a pooled instance, and instance-based Add and
/// Replace methods. Marker components carry no fields and appear as bool properties that attach or
/// detach one shared static instance. Every write goes through the base AddComponent,
/// ReplaceComponent or RemoveComponent, so the base entity's change events fire for each call.
/// ToString puts the entity's quest, step, condition and action ids in front of the base entity's
/// own description.
/// </summary>
public sealed class QuestEntity : Entitas.Entity {

    /// <summary>
    /// Casts whatever sits in the ActionId slot. The base GetComponent throws when the slot is
    /// empty, so guard reads with hasActionId. The same getter and has-check pair repeats for every
    /// data component below.
    /// </summary>
    public Code.Features.Quests.ActionId actionId { get { return (Code.Features.Quests.ActionId)GetComponent(QuestComponentsLookup.ActionId); } }
    public bool hasActionId { get { return HasComponent(QuestComponentsLookup.ActionId); } }

    /// <summary>
    /// Fills a component taken from the slot's pool and then attaches it. CreateComponent may
    /// return an instance released earlier by a Remove or Replace that still holds its old Value,
    /// so assigning Value before AddComponent keeps stale data out. The base AddComponent throws if
    /// the entity already has an ActionId; use ReplaceActionId when that may be the case.
    /// </summary>
    public void AddActionId(string newValue) {
        var index = QuestComponentsLookup.ActionId;
        var component = CreateComponent<Code.Features.Quests.ActionId>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Unlike Add, this works whether or not the slot is filled. The base ReplaceComponent adds the
    /// component when it is missing; otherwise it swaps in the fresh instance and returns the old
    /// one to the pool. A fresh instance is used rather than editing actionId.Value in place, so
    /// listeners get a replace event and the instance they saw before is left unchanged.
    /// </summary>
    public void ReplaceActionId(string newValue) {
        var index = QuestComponentsLookup.ActionId;
        var component = CreateComponent<Code.Features.Quests.ActionId>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// The base RemoveComponent throws when the entity has no ActionId, so check hasActionId first
    /// if the component may be absent. The removed instance goes back into the slot's pool and can
    /// be handed out again by a later Create, Add or Replace. A reference read through actionId
    /// before removal must not be kept and used afterwards.
    /// </summary>
    public void RemoveActionId() {
        RemoveComponent(QuestComponentsLookup.ActionId);
    }

    /// <summary>
    /// Returns a pooled or newly built ActionId without attaching it. A pooled instance may still
    /// carry the Value a previous owner set, so set every field before passing it to the
    /// instance-based Add or Replace below.
    /// </summary>
    public Code.Features.Quests.ActionId CreateActionId() {
        return this.CreateComponent<Code.Features.Quests.ActionId>(QuestComponentsLookup.ActionId);
    }

    /// <summary>
    /// Attaches a caller-built instance as given, with no field set here. Building it through
    /// CreateActionId draws it from the same pool that Remove and Replace return instances to.
    /// </summary>
    public void AddActionId(Code.Features.Quests.ActionId _component) {
        AddComponent(QuestComponentsLookup.ActionId, _component);
    }

    /// <summary>
    /// Adds or swaps in the way the string overload does, but uses the instance exactly as passed.
    /// Passing the instance the entity already holds is accepted by the base entity: it fires a
    /// replace event and does not return the instance to the pool. Editing the component in place
    /// and then calling this therefore notifies listeners.
    /// </summary>
    public void ReplaceActionId(Code.Features.Quests.ActionId _component) {
        ReplaceComponent(QuestComponentsLookup.ActionId, _component);
    }

    /// <summary>
    /// Marker components have no fields, so their presence alone is the value: reading this asks
    /// only whether the AndCondition slot is filled.
    /// </summary>
    public bool isAndCondition {
        get { return HasComponent(QuestComponentsLookup.AndCondition); }
        set {
            // The comparison turns assigning the current value into a no-op. Without it, setting
            // true twice would hit the base AddComponent's already-has exception. Setting false on
            // an entity without the marker would hit RemoveComponent's does-not-have exception. It
            // also keeps redundant added or removed events from firing.
            if (value != isAndCondition) {
                if (value) {
                    // Attaches the one shared instance rather than a pooled one; with no fields
                    // there is nothing per entity that needs to be kept apart.
                    AddComponent(QuestComponentsLookup.AndCondition, andConditionComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.AndCondition);
                }
            }
        }
    }
    /// <summary>
    /// A single instance serves every entity that carries the AndCondition marker.
    /// </summary>
    private static readonly Code.Features.Quests.AndCondition andConditionComponent = new Code.Features.Quests.AndCondition();

    /// <summary>
    /// Holds the BuildingType this condition component names; guard reads with
    /// hasAnyTileHasBuildingCondition because the base getter throws on an empty slot.
    /// </summary>
    public Code.Features.Quests.AnyTileHasBuildingCondition anyTileHasBuildingCondition { get { return (Code.Features.Quests.AnyTileHasBuildingCondition)GetComponent(QuestComponentsLookup.AnyTileHasBuildingCondition); } }
    public bool hasAnyTileHasBuildingCondition { get { return HasComponent(QuestComponentsLookup.AnyTileHasBuildingCondition); } }

    /// <summary>
    /// BuildingType is the only field, so overwriting it is enough to clear whatever a reused
    /// pooled instance carried before AddComponent attaches it. A second Add on the same entity
    /// throws.
    /// </summary>
    public void AddAnyTileHasBuildingCondition(Code.Features.BuildingType newBuildingType) {
        var index = QuestComponentsLookup.AnyTileHasBuildingCondition;
        var component = CreateComponent<Code.Features.Quests.AnyTileHasBuildingCondition>(index);
        component.BuildingType = newBuildingType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Safe to call on an entity with or without the component; either way the entity ends up
    /// holding a fresh instance with newBuildingType.
    /// </summary>
    public void ReplaceAnyTileHasBuildingCondition(Code.Features.BuildingType newBuildingType) {
        var index = QuestComponentsLookup.AnyTileHasBuildingCondition;
        var component = CreateComponent<Code.Features.Quests.AnyTileHasBuildingCondition>(index);
        component.BuildingType = newBuildingType;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity when the component is absent; the detached instance returns
    /// to the pool.
    /// </summary>
    public void RemoveAnyTileHasBuildingCondition() {
        RemoveComponent(QuestComponentsLookup.AnyTileHasBuildingCondition);
    }

    /// <summary>
    /// The returned instance is not attached, and if it came from the pool its BuildingType is
    /// whatever it last held.
    /// </summary>
    public Code.Features.Quests.AnyTileHasBuildingCondition CreateAnyTileHasBuildingCondition() {
        return this.CreateComponent<Code.Features.Quests.AnyTileHasBuildingCondition>(QuestComponentsLookup.AnyTileHasBuildingCondition);
    }

    public void AddAnyTileHasBuildingCondition(Code.Features.Quests.AnyTileHasBuildingCondition _component) {
        AddComponent(QuestComponentsLookup.AnyTileHasBuildingCondition, _component);
    }

    public void ReplaceAnyTileHasBuildingCondition(Code.Features.Quests.AnyTileHasBuildingCondition _component) {
        ReplaceComponent(QuestComponentsLookup.AnyTileHasBuildingCondition, _component);
    }

    /// <summary>
    /// Exposes the TileTag string this condition component stores; reads throw when the slot is
    /// empty.
    /// </summary>
    public Code.Features.Quests.BuildingStorageFullCondition buildingStorageFullCondition { get { return (Code.Features.Quests.BuildingStorageFullCondition)GetComponent(QuestComponentsLookup.BuildingStorageFullCondition); } }
    public bool hasBuildingStorageFullCondition { get { return HasComponent(QuestComponentsLookup.BuildingStorageFullCondition); } }

    /// <summary>
    /// The tile tag is passed through unchecked, so a null or empty tag is stored as given.
    /// </summary>
    public void AddBuildingStorageFullCondition(string newTileTag) {
        var index = QuestComponentsLookup.BuildingStorageFullCondition;
        var component = CreateComponent<Code.Features.Quests.BuildingStorageFullCondition>(index);
        component.TileTag = newTileTag;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces in one call; the previous instance, if any, goes back to the pool after the
    /// swap.
    /// </summary>
    public void ReplaceBuildingStorageFullCondition(string newTileTag) {
        var index = QuestComponentsLookup.BuildingStorageFullCondition;
        var component = CreateComponent<Code.Features.Quests.BuildingStorageFullCondition>(index);
        component.TileTag = newTileTag;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches the component; it is an error under the base entity to remove one that is not
    /// there.
    /// </summary>
    public void RemoveBuildingStorageFullCondition() {
        RemoveComponent(QuestComponentsLookup.BuildingStorageFullCondition);
    }

    /// <summary>
    /// Hands out an unattached instance whose TileTag may be left over from earlier use.
    /// </summary>
    public Code.Features.Quests.BuildingStorageFullCondition CreateBuildingStorageFullCondition() {
        return this.CreateComponent<Code.Features.Quests.BuildingStorageFullCondition>(QuestComponentsLookup.BuildingStorageFullCondition);
    }

    public void AddBuildingStorageFullCondition(Code.Features.Quests.BuildingStorageFullCondition _component) {
        AddComponent(QuestComponentsLookup.BuildingStorageFullCondition, _component);
    }

    public void ReplaceBuildingStorageFullCondition(Code.Features.Quests.BuildingStorageFullCondition _component) {
        ReplaceComponent(QuestComponentsLookup.BuildingStorageFullCondition, _component);
    }

    /// <summary>
    /// Complete carries one bool, Seen, so a quest-side entity can hold the component with either
    /// value; presence and Seen are separate facts.
    /// </summary>
    public Code.Features.Quests.Complete complete { get { return (Code.Features.Quests.Complete)GetComponent(QuestComponentsLookup.Complete); } }
    public bool hasComplete { get { return HasComponent(QuestComponentsLookup.Complete); } }

    /// <summary>
    /// Seen is written on every call because a pooled instance may still hold true from a previous
    /// owner. For example, Add on a fresh entity with false stores false even if the reused
    /// instance had true.
    /// </summary>
    public void AddComplete(bool newSeen) {
        var index = QuestComponentsLookup.Complete;
        var component = CreateComponent<Code.Features.Quests.Complete>(index);
        component.Seen = newSeen;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceComplete(true) on an entity that already has Complete with Seen false swaps in a new
    /// instance with true and fires a replace event. On an entity without Complete, the same call
    /// simply adds it.
    /// </summary>
    public void ReplaceComplete(bool newSeen) {
        var index = QuestComponentsLookup.Complete;
        var component = CreateComponent<Code.Features.Quests.Complete>(index);
        component.Seen = newSeen;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing throws when there is no Complete; check hasComplete first where that is possible.
    /// </summary>
    public void RemoveComplete() {
        RemoveComponent(QuestComponentsLookup.Complete);
    }

    /// <summary>
    /// Unattached instance for the instance-based overloads; its Seen value is not reset here.
    /// </summary>
    public Code.Features.Quests.Complete CreateComplete() {
        return this.CreateComponent<Code.Features.Quests.Complete>(QuestComponentsLookup.Complete);
    }

    /// <summary>
    /// Attaches the given instance; the entity must not already hold Complete, or the base call
    /// throws.
    /// </summary>
    public void AddComplete(Code.Features.Quests.Complete _component) {
        AddComponent(QuestComponentsLookup.Complete, _component);
    }

    public void ReplaceComplete(Code.Features.Quests.Complete _component) {
        ReplaceComponent(QuestComponentsLookup.Complete, _component);
    }

    /// <summary>
    /// Reports whether the ConditionFulfilled marker is attached.
    /// </summary>
    public bool isConditionFulfilled {
        get { return HasComponent(QuestComponentsLookup.ConditionFulfilled); }
        set {
            // Compares against the current state so that reassigning the same value neither throws
            // in the base entity nor fires a spurious event.
            if (value != isConditionFulfilled) {
                if (value) {
                    // Uses the shared static marker instance declared just below.
                    AddComponent(QuestComponentsLookup.ConditionFulfilled, conditionFulfilledComponent);
                } else {
                    // Runs only when the marker is present, because the check above already rules
                    // out the absent case.
                    RemoveComponent(QuestComponentsLookup.ConditionFulfilled);
                }
            }
        }
    }
    /// <summary>
    /// One shared ConditionFulfilled instance for all entities; the marker has no state of its own.
    /// </summary>
    private static readonly Code.Features.Quests.ConditionFulfilled conditionFulfilledComponent = new Code.Features.Quests.ConditionFulfilled();

    /// <summary>
    /// String id held by the ConditionId component; ToString shows it after a C( tag.
    /// </summary>
    public Code.Features.Quests.ConditionId conditionId { get { return (Code.Features.Quests.ConditionId)GetComponent(QuestComponentsLookup.ConditionId); } }
    public bool hasConditionId { get { return HasComponent(QuestComponentsLookup.ConditionId); } }

    /// <summary>
    /// Sets the id on a possibly reused instance before attaching it; the base throws if a
    /// ConditionId is already present.
    /// </summary>
    public void AddConditionId(string newValue) {
        var index = QuestComponentsLookup.ConditionId;
        var component = CreateComponent<Code.Features.Quests.ConditionId>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps in a new id; the old instance goes back to the pool.
    /// </summary>
    public void ReplaceConditionId(string newValue) {
        var index = QuestComponentsLookup.ConditionId;
        var component = CreateComponent<Code.Features.Quests.ConditionId>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws under the base entity if no ConditionId is attached.
    /// </summary>
    public void RemoveConditionId() {
        RemoveComponent(QuestComponentsLookup.ConditionId);
    }

    /// <summary>
    /// The instance may still hold an old id until it is set.
    /// </summary>
    public Code.Features.Quests.ConditionId CreateConditionId() {
        return this.CreateComponent<Code.Features.Quests.ConditionId>(QuestComponentsLookup.ConditionId);
    }

    public void AddConditionId(Code.Features.Quests.ConditionId _component) {
        AddComponent(QuestComponentsLookup.ConditionId, _component);
    }

    public void ReplaceConditionId(Code.Features.Quests.ConditionId _component) {
        ReplaceComponent(QuestComponentsLookup.ConditionId, _component);
    }

    /// <summary>
    /// Description holds two strings, Short and Long; reads throw when the slot is empty.
    /// </summary>
    public Code.Features.Quests.Description description { get { return (Code.Features.Quests.Description)GetComponent(QuestComponentsLookup.Description); } }
    public bool hasDescription { get { return HasComponent(QuestComponentsLookup.Description); } }

    /// <summary>
    /// Both fields are written before attaching, so a reused pooled instance cannot keep an old
    /// Long text when only Short was meant to change. Either string may be null here; nothing
    /// checks them.
    /// </summary>
    public void AddDescription(string newShort, string newLong) {
        var index = QuestComponentsLookup.Description;
        var component = CreateComponent<Code.Features.Quests.Description>(index);
        component.Short = newShort;
        component.Long = newLong;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing needs both strings again; there is no overload that changes only one of them. Pass
    /// the current Long to keep it.
    /// </summary>
    public void ReplaceDescription(string newShort, string newLong) {
        var index = QuestComponentsLookup.Description;
        var component = CreateComponent<Code.Features.Quests.Description>(index);
        component.Short = newShort;
        component.Long = newLong;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing an absent Description throws in the base entity.
    /// </summary>
    public void RemoveDescription() {
        RemoveComponent(QuestComponentsLookup.Description);
    }

    /// <summary>
    /// Unattached instance whose Short and Long may be left over from earlier use.
    /// </summary>
    public Code.Features.Quests.Description CreateDescription() {
        return this.CreateComponent<Code.Features.Quests.Description>(QuestComponentsLookup.Description);
    }

    /// <summary>
    /// Attaches a caller-prepared Description; the base throws if one is already attached.
    /// </summary>
    public void AddDescription(Code.Features.Quests.Description _component) {
        AddComponent(QuestComponentsLookup.Description, _component);
    }

    /// <summary>
    /// Swaps in the given instance; passing the attached one fires a replace event without pooling
    /// it.
    /// </summary>
    public void ReplaceDescription(Code.Features.Quests.Description _component) {
        ReplaceComponent(QuestComponentsLookup.Description, _component);
    }

    /// <summary>
    /// Presence of the Execute marker is the whole value of this property.
    /// </summary>
    public bool isExecute {
        get { return HasComponent(QuestComponentsLookup.Execute); }
        set {
            // Setting the same value again returns without touching the entity, which avoids the
            // base add-twice and remove-missing exceptions.
            if (value != isExecute) {
                if (value) {
                    // Attaches the shared Execute instance.
                    AddComponent(QuestComponentsLookup.Execute, executeComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.Execute);
                }
            }
        }
    }
    /// <summary>
    /// Shared across all entities that carry the Execute marker.
    /// </summary>
    private static readonly Code.Features.Quests.Execute executeComponent = new Code.Features.Quests.Execute();

    /// <summary>
    /// ForbidBuildOnHexAction pairs a Tag string with an Allow flag; guard reads with
    /// hasForbidBuildOnHexAction.
    /// </summary>
    public Code.Features.Quests.ForbidBuildOnHexAction forbidBuildOnHexAction { get { return (Code.Features.Quests.ForbidBuildOnHexAction)GetComponent(QuestComponentsLookup.ForbidBuildOnHexAction); } }
    public bool hasForbidBuildOnHexAction { get { return HasComponent(QuestComponentsLookup.ForbidBuildOnHexAction); } }

    /// <summary>
    /// Writes both Tag and Allow before attaching, so neither can carry over from a pooled
    /// instance. AddForbidBuildOnHexAction with newAllow false stores false even if the reused
    /// instance held true.
    /// </summary>
    public void AddForbidBuildOnHexAction(string newTag, bool newAllow) {
        var index = QuestComponentsLookup.ForbidBuildOnHexAction;
        var component = CreateComponent<Code.Features.Quests.ForbidBuildOnHexAction>(index);
        component.Tag = newTag;
        component.Allow = newAllow;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces in a single call; both fields must be supplied again.
    /// </summary>
    public void ReplaceForbidBuildOnHexAction(string newTag, bool newAllow) {
        var index = QuestComponentsLookup.ForbidBuildOnHexAction;
        var component = CreateComponent<Code.Features.Quests.ForbidBuildOnHexAction>(index);
        component.Tag = newTag;
        component.Allow = newAllow;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity when the component is absent.
    /// </summary>
    public void RemoveForbidBuildOnHexAction() {
        RemoveComponent(QuestComponentsLookup.ForbidBuildOnHexAction);
    }

    /// <summary>
    /// Unattached instance; Tag and Allow are not reset here.
    /// </summary>
    public Code.Features.Quests.ForbidBuildOnHexAction CreateForbidBuildOnHexAction() {
        return this.CreateComponent<Code.Features.Quests.ForbidBuildOnHexAction>(QuestComponentsLookup.ForbidBuildOnHexAction);
    }

    public void AddForbidBuildOnHexAction(Code.Features.Quests.ForbidBuildOnHexAction _component) {
        AddComponent(QuestComponentsLookup.ForbidBuildOnHexAction, _component);
    }

    public void ReplaceForbidBuildOnHexAction(Code.Features.Quests.ForbidBuildOnHexAction _component) {
        ReplaceComponent(QuestComponentsLookup.ForbidBuildOnHexAction, _component);
    }

    /// <summary>
    /// True only while the GuideQuest marker is attached.
    /// </summary>
    public bool isGuideQuest {
        get { return HasComponent(QuestComponentsLookup.GuideQuest); }
        set {
            // Skips the write when the value is unchanged, so toggling to the current state is
            // harmless.
            if (value != isGuideQuest) {
                if (value) {
                    // Adds the shared GuideQuest instance; the base entity raises its added event
                    // here.
                    AddComponent(QuestComponentsLookup.GuideQuest, guideQuestComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.GuideQuest);
                }
            }
        }
    }
    /// <summary>
    /// One GuideQuest instance shared by every entity with the marker.
    /// </summary>
    private static readonly Code.Features.Quests.GuideQuest guideQuestComponent = new Code.Features.Quests.GuideQuest();

    /// <summary>
    /// Three-field condition: a BuildingType, an Amount and a MinLevel.
    /// </summary>
    public Code.Features.Quests.HasAmountBuildingsWithLevelCondition hasAmountBuildingsWithLevelCondition { get { return (Code.Features.Quests.HasAmountBuildingsWithLevelCondition)GetComponent(QuestComponentsLookup.HasAmountBuildingsWithLevelCondition); } }
    public bool hasHasAmountBuildingsWithLevelCondition { get { return HasComponent(QuestComponentsLookup.HasAmountBuildingsWithLevelCondition); } }

    /// <summary>
    /// Every field is written, so a reused instance cannot keep an old Amount or MinLevel. No range
    /// check happens here: Amount 0 or a negative MinLevel is stored as given. For example, (type,
    /// 3, 2) stores Amount 3 and MinLevel 2 exactly.
    /// </summary>
    public void AddHasAmountBuildingsWithLevelCondition(Code.Features.BuildingType newBuildingType, int newAmount, int newMinLevel) {
        var index = QuestComponentsLookup.HasAmountBuildingsWithLevelCondition;
        var component = CreateComponent<Code.Features.Quests.HasAmountBuildingsWithLevelCondition>(index);
        component.BuildingType = newBuildingType;
        component.Amount = newAmount;
        component.MinLevel = newMinLevel;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps all three values at once; there is no partial update, so pass the current values for
    /// fields that should stay.
    /// </summary>
    public void ReplaceHasAmountBuildingsWithLevelCondition(Code.Features.BuildingType newBuildingType, int newAmount, int newMinLevel) {
        var index = QuestComponentsLookup.HasAmountBuildingsWithLevelCondition;
        var component = CreateComponent<Code.Features.Quests.HasAmountBuildingsWithLevelCondition>(index);
        component.BuildingType = newBuildingType;
        component.Amount = newAmount;
        component.MinLevel = newMinLevel;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// The base entity throws when this condition is absent.
    /// </summary>
    public void RemoveHasAmountBuildingsWithLevelCondition() {
        RemoveComponent(QuestComponentsLookup.HasAmountBuildingsWithLevelCondition);
    }

    /// <summary>
    /// May return a pooled instance with Amount and MinLevel from an earlier use.
    /// </summary>
    public Code.Features.Quests.HasAmountBuildingsWithLevelCondition CreateHasAmountBuildingsWithLevelCondition() {
        return this.CreateComponent<Code.Features.Quests.HasAmountBuildingsWithLevelCondition>(QuestComponentsLookup.HasAmountBuildingsWithLevelCondition);
    }

    public void AddHasAmountBuildingsWithLevelCondition(Code.Features.Quests.HasAmountBuildingsWithLevelCondition _component) {
        AddComponent(QuestComponentsLookup.HasAmountBuildingsWithLevelCondition, _component);
    }

    public void ReplaceHasAmountBuildingsWithLevelCondition(Code.Features.Quests.HasAmountBuildingsWithLevelCondition _component) {
        ReplaceComponent(QuestComponentsLookup.HasAmountBuildingsWithLevelCondition, _component);
    }

    /// <summary>
    /// HideUiAction pairs a Tag with a Hide flag.
    /// </summary>
    public Code.Features.Quests.HideUiAction hideUiAction { get { return (Code.Features.Quests.HideUiAction)GetComponent(QuestComponentsLookup.HideUiAction); } }
    public bool hasHideUiAction { get { return HasComponent(QuestComponentsLookup.HideUiAction); } }

    /// <summary>
    /// Sets Tag and Hide before attaching; a second Add on the same entity throws.
    /// </summary>
    public void AddHideUiAction(string newTag, bool newHide) {
        var index = QuestComponentsLookup.HideUiAction;
        var component = CreateComponent<Code.Features.Quests.HideUiAction>(index);
        component.Tag = newTag;
        component.Hide = newHide;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces; the replaced instance returns to the pool.
    /// </summary>
    public void ReplaceHideUiAction(string newTag, bool newHide) {
        var index = QuestComponentsLookup.HideUiAction;
        var component = CreateComponent<Code.Features.Quests.HideUiAction>(index);
        component.Tag = newTag;
        component.Hide = newHide;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when there is no HideUiAction to remove.
    /// </summary>
    public void RemoveHideUiAction() {
        RemoveComponent(QuestComponentsLookup.HideUiAction);
    }

    public Code.Features.Quests.HideUiAction CreateHideUiAction() {
        return this.CreateComponent<Code.Features.Quests.HideUiAction>(QuestComponentsLookup.HideUiAction);
    }

    public void AddHideUiAction(Code.Features.Quests.HideUiAction _component) {
        AddComponent(QuestComponentsLookup.HideUiAction, _component);
    }

    public void ReplaceHideUiAction(Code.Features.Quests.HideUiAction _component) {
        ReplaceComponent(QuestComponentsLookup.HideUiAction, _component);
    }

    /// <summary>
    /// HighlightHexAction holds a Tag and a MoveCamera flag.
    /// </summary>
    public Code.Features.Quests.HighlightHexAction highlightHexAction { get { return (Code.Features.Quests.HighlightHexAction)GetComponent(QuestComponentsLookup.HighlightHexAction); } }
    public bool hasHighlightHexAction { get { return HasComponent(QuestComponentsLookup.HighlightHexAction); } }

    /// <summary>
    /// Both fields are written, so MoveCamera cannot carry over from a reused instance.
    /// </summary>
    public void AddHighlightHexAction(string newTag, bool newMoveCamera) {
        var index = QuestComponentsLookup.HighlightHexAction;
        var component = CreateComponent<Code.Features.Quests.HighlightHexAction>(index);
        component.Tag = newTag;
        component.MoveCamera = newMoveCamera;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works on entities with or without the component and always leaves a fresh instance attached.
    /// </summary>
    public void ReplaceHighlightHexAction(string newTag, bool newMoveCamera) {
        var index = QuestComponentsLookup.HighlightHexAction;
        var component = CreateComponent<Code.Features.Quests.HighlightHexAction>(index);
        component.Tag = newTag;
        component.MoveCamera = newMoveCamera;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity if nothing is attached.
    /// </summary>
    public void RemoveHighlightHexAction() {
        RemoveComponent(QuestComponentsLookup.HighlightHexAction);
    }

    public Code.Features.Quests.HighlightHexAction CreateHighlightHexAction() {
        return this.CreateComponent<Code.Features.Quests.HighlightHexAction>(QuestComponentsLookup.HighlightHexAction);
    }

    public void AddHighlightHexAction(Code.Features.Quests.HighlightHexAction _component) {
        AddComponent(QuestComponentsLookup.HighlightHexAction, _component);
    }

    public void ReplaceHighlightHexAction(Code.Features.Quests.HighlightHexAction _component) {
        ReplaceComponent(QuestComponentsLookup.HighlightHexAction, _component);
    }

    /// <summary>
    /// Reports whether the HighlightOffAction marker is present.
    /// </summary>
    public bool isHighlightOffAction {
        get { return HasComponent(QuestComponentsLookup.HighlightOffAction); }
        set {
            // Unchanged values are ignored, so setting false on an entity that never had the
            // marker does not throw.
            if (value != isHighlightOffAction) {
                if (value) {
                    // Attaches the shared instance declared below.
                    AddComponent(QuestComponentsLookup.HighlightOffAction, highlightOffActionComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.HighlightOffAction);
                }
            }
        }
    }
    /// <summary>
    /// Single shared HighlightOffAction instance.
    /// </summary>
    private static readonly Code.Features.Quests.HighlightOffAction highlightOffActionComponent = new Code.Features.Quests.HighlightOffAction();

    /// <summary>
    /// HighlightUiAction holds a Tag and a BlockRest flag.
    /// </summary>
    public Code.Features.Quests.HighlightUiAction highlightUiAction { get { return (Code.Features.Quests.HighlightUiAction)GetComponent(QuestComponentsLookup.HighlightUiAction); } }
    public bool hasHighlightUiAction { get { return HasComponent(QuestComponentsLookup.HighlightUiAction); } }

    /// <summary>
    /// Both fields are set on the pooled instance before AddComponent, so BlockRest cannot leak
    /// from a previous owner.
    /// </summary>
    public void AddHighlightUiAction(string newTag, bool newBlockRest) {
        var index = QuestComponentsLookup.HighlightUiAction;
        var component = CreateComponent<Code.Features.Quests.HighlightUiAction>(index);
        component.Tag = newTag;
        component.BlockRest = newBlockRest;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces with both fields supplied; editing highlightUiAction in place instead would
    /// fire no event unless the instance-based Replace is called afterwards.
    /// </summary>
    public void ReplaceHighlightUiAction(string newTag, bool newBlockRest) {
        var index = QuestComponentsLookup.HighlightUiAction;
        var component = CreateComponent<Code.Features.Quests.HighlightUiAction>(index);
        component.Tag = newTag;
        component.BlockRest = newBlockRest;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when the entity lacks HighlightUiAction.
    /// </summary>
    public void RemoveHighlightUiAction() {
        RemoveComponent(QuestComponentsLookup.HighlightUiAction);
    }

    public Code.Features.Quests.HighlightUiAction CreateHighlightUiAction() {
        return this.CreateComponent<Code.Features.Quests.HighlightUiAction>(QuestComponentsLookup.HighlightUiAction);
    }

    public void AddHighlightUiAction(Code.Features.Quests.HighlightUiAction _component) {
        AddComponent(QuestComponentsLookup.HighlightUiAction, _component);
    }

    public void ReplaceHighlightUiAction(Code.Features.Quests.HighlightUiAction _component) {
        ReplaceComponent(QuestComponentsLookup.HighlightUiAction, _component);
    }

    /// <summary>
    /// Icon stores a Resource string; reads throw if the slot is empty.
    /// </summary>
    public Code.Features.Quests.Icon icon { get { return (Code.Features.Quests.Icon)GetComponent(QuestComponentsLookup.Icon); } }
    public bool hasIcon { get { return HasComponent(QuestComponentsLookup.Icon); } }

    /// <summary>
    /// The resource string is stored unchecked; null or empty passes through.
    /// </summary>
    public void AddIcon(string newResource) {
        var index = QuestComponentsLookup.Icon;
        var component = CreateComponent<Code.Features.Quests.Icon>(index);
        component.Resource = newResource;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the icon; the old instance goes back to the pool.
    /// </summary>
    public void ReplaceIcon(string newResource) {
        var index = QuestComponentsLookup.Icon;
        var component = CreateComponent<Code.Features.Quests.Icon>(index);
        component.Resource = newResource;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity when no Icon is attached.
    /// </summary>
    public void RemoveIcon() {
        RemoveComponent(QuestComponentsLookup.Icon);
    }

    public Code.Features.Quests.Icon CreateIcon() {
        return this.CreateComponent<Code.Features.Quests.Icon>(QuestComponentsLookup.Icon);
    }

    public void AddIcon(Code.Features.Quests.Icon _component) {
        AddComponent(QuestComponentsLookup.Icon, _component);
    }

    public void ReplaceIcon(Code.Features.Quests.Icon _component) {
        ReplaceComponent(QuestComponentsLookup.Icon, _component);
    }

    /// <summary>
    /// The Listening marker's presence also drives the leading exclamation mark in ToString.
    /// </summary>
    public bool isListening {
        get { return HasComponent(QuestComponentsLookup.Listening); }
        set {
            // Reassigning the current value is a no-op, so callers need no has-check before
            // setting it.
            if (value != isListening) {
                if (value) {
                    // Adds the shared Listening instance and fires the base added event.
                    AddComponent(QuestComponentsLookup.Listening, listeningComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.Listening);
                }
            }
        }
    }
    /// <summary>
    /// Shared by every entity that carries the Listening marker.
    /// </summary>
    private static readonly Code.Features.Quests.Listening listeningComponent = new Code.Features.Quests.Listening();

    /// <summary>
    /// True while the OnceCondition marker is attached.
    /// </summary>
    public bool isOnceCondition {
        get { return HasComponent(QuestComponentsLookup.OnceCondition); }
        set {
            // Prevents a double add or a missing remove from reaching the base entity, where
            // either would throw.
            if (value != isOnceCondition) {
                if (value) {
                    AddComponent(QuestComponentsLookup.OnceCondition, onceConditionComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.OnceCondition);
                }
            }
        }
    }
    /// <summary>
    /// One OnceCondition instance is used for all entities.
    /// </summary>
    private static readonly Code.Features.Quests.OnceCondition onceConditionComponent = new Code.Features.Quests.OnceCondition();

    /// <summary>
    /// True while the OrCondition marker is attached; the entity itself does nothing to keep this
    /// apart from isAndCondition, so both can be set at once.
    /// </summary>
    public bool isOrCondition {
        get { return HasComponent(QuestComponentsLookup.OrCondition); }
        set {
            // Returns early when the value already matches, so no exception is raised and no event
            // fires.
            if (value != isOrCondition) {
                if (value) {
                    AddComponent(QuestComponentsLookup.OrCondition, orConditionComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.OrCondition);
                }
            }
        }
    }
    /// <summary>
    /// Shared OrCondition marker instance.
    /// </summary>
    private static readonly Code.Features.Quests.OrCondition orConditionComponent = new Code.Features.Quests.OrCondition();

    /// <summary>
    /// ParentCondition stores a ConditionId string.
    /// </summary>
    public Code.Features.Quests.ParentCondition parentCondition { get { return (Code.Features.Quests.ParentCondition)GetComponent(QuestComponentsLookup.ParentCondition); } }
    public bool hasParentCondition { get { return HasComponent(QuestComponentsLookup.ParentCondition); } }

    /// <summary>
    /// Sets the id before attaching; adding twice throws.
    /// </summary>
    public void AddParentCondition(string newConditionId) {
        var index = QuestComponentsLookup.ParentCondition;
        var component = CreateComponent<Code.Features.Quests.ParentCondition>(index);
        component.ConditionId = newConditionId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the stored id.
    /// </summary>
    public void ReplaceParentCondition(string newConditionId) {
        var index = QuestComponentsLookup.ParentCondition;
        var component = CreateComponent<Code.Features.Quests.ParentCondition>(index);
        component.ConditionId = newConditionId;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when no ParentCondition is attached.
    /// </summary>
    public void RemoveParentCondition() {
        RemoveComponent(QuestComponentsLookup.ParentCondition);
    }

    public Code.Features.Quests.ParentCondition CreateParentCondition() {
        return this.CreateComponent<Code.Features.Quests.ParentCondition>(QuestComponentsLookup.ParentCondition);
    }

    public void AddParentCondition(Code.Features.Quests.ParentCondition _component) {
        AddComponent(QuestComponentsLookup.ParentCondition, _component);
    }

    public void ReplaceParentCondition(Code.Features.Quests.ParentCondition _component) {
        ReplaceComponent(QuestComponentsLookup.ParentCondition, _component);
    }

    /// <summary>
    /// Reports whether the PlayerIsGainingPrestigeCondition marker is attached.
    /// </summary>
    public bool isPlayerIsGainingPrestigeCondition {
        get { return HasComponent(QuestComponentsLookup.PlayerIsGainingPrestigeCondition); }
        set {
            // Same guard as the other markers: only a real change reaches AddComponent or
            // RemoveComponent.
            if (value != isPlayerIsGainingPrestigeCondition) {
                if (value) {
                    AddComponent(QuestComponentsLookup.PlayerIsGainingPrestigeCondition, playerIsGainingPrestigeConditionComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.PlayerIsGainingPrestigeCondition);
                }
            }
        }
    }
    /// <summary>
    /// Single shared instance for this marker.
    /// </summary>
    private static readonly Code.Features.Quests.PlayerIsGainingPrestigeCondition playerIsGainingPrestigeConditionComponent = new Code.Features.Quests.PlayerIsGainingPrestigeCondition();

    /// <summary>
    /// Progress holds IsIdleNum together with double Value and MaxValue.
    /// </summary>
    public Code.Features.Quests.Progress progress { get { return (Code.Features.Quests.Progress)GetComponent(QuestComponentsLookup.Progress); } }
    public bool hasProgress { get { return HasComponent(QuestComponentsLookup.Progress); } }

    /// <summary>
    /// All three fields are written, so nothing carries over from a pooled instance. No clamping
    /// happens here: (false, 12, 10) stores Value 12 above MaxValue 10, and a MaxValue of 0 is
    /// stored as given.
    /// </summary>
    public void AddProgress(bool newIsIdleNum, double newValue, double newMaxValue) {
        var index = QuestComponentsLookup.Progress;
        var component = CreateComponent<Code.Features.Quests.Progress>(index);
        component.IsIdleNum = newIsIdleNum;
        component.Value = newValue;
        component.MaxValue = newMaxValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each call swaps in a new instance and fires a replace event, even when the numbers are
    /// unchanged, because the base entity compares instances and not values.
    /// </summary>
    public void ReplaceProgress(bool newIsIdleNum, double newValue, double newMaxValue) {
        var index = QuestComponentsLookup.Progress;
        var component = CreateComponent<Code.Features.Quests.Progress>(index);
        component.IsIdleNum = newIsIdleNum;
        component.Value = newValue;
        component.MaxValue = newMaxValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity when Progress is absent.
    /// </summary>
    public void RemoveProgress() {
        RemoveComponent(QuestComponentsLookup.Progress);
    }

    /// <summary>
    /// Unattached instance whose numbers may be left over from earlier use.
    /// </summary>
    public Code.Features.Quests.Progress CreateProgress() {
        return this.CreateComponent<Code.Features.Quests.Progress>(QuestComponentsLookup.Progress);
    }

    public void AddProgress(Code.Features.Quests.Progress _component) {
        AddComponent(QuestComponentsLookup.Progress, _component);
    }

    public void ReplaceProgress(Code.Features.Quests.Progress _component) {
        ReplaceComponent(QuestComponentsLookup.Progress, _component);
    }

    /// <summary>
    /// True while the QuestCompleteAction marker is attached.
    /// </summary>
    public bool isQuestCompleteAction {
        get { return HasComponent(QuestComponentsLookup.QuestCompleteAction); }
        set {
            // Unchanged values are skipped, so nothing throws and no event fires.
            if (value != isQuestCompleteAction) {
                if (value) {
                    AddComponent(QuestComponentsLookup.QuestCompleteAction, questCompleteActionComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.QuestCompleteAction);
                }
            }
        }
    }
    /// <summary>
    /// Shared QuestCompleteAction instance.
    /// </summary>
    private static readonly Code.Features.Quests.QuestCompleteAction questCompleteActionComponent = new Code.Features.Quests.QuestCompleteAction();

    /// <summary>
    /// QuestCompleteCondition stores a QuestId string.
    /// </summary>
    public Code.Features.Quests.QuestCompleteCondition questCompleteCondition { get { return (Code.Features.Quests.QuestCompleteCondition)GetComponent(QuestComponentsLookup.QuestCompleteCondition); } }
    public bool hasQuestCompleteCondition { get { return HasComponent(QuestComponentsLookup.QuestCompleteCondition); } }

    /// <summary>
    /// Sets QuestId before attaching; the base throws if the entity already has this condition.
    /// </summary>
    public void AddQuestCompleteCondition(string newQuestId) {
        var index = QuestComponentsLookup.QuestCompleteCondition;
        var component = CreateComponent<Code.Features.Quests.QuestCompleteCondition>(index);
        component.QuestId = newQuestId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces; the previous instance returns to the pool.
    /// </summary>
    public void ReplaceQuestCompleteCondition(string newQuestId) {
        var index = QuestComponentsLookup.QuestCompleteCondition;
        var component = CreateComponent<Code.Features.Quests.QuestCompleteCondition>(index);
        component.QuestId = newQuestId;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when there is no QuestCompleteCondition.
    /// </summary>
    public void RemoveQuestCompleteCondition() {
        RemoveComponent(QuestComponentsLookup.QuestCompleteCondition);
    }

    public Code.Features.Quests.QuestCompleteCondition CreateQuestCompleteCondition() {
        return this.CreateComponent<Code.Features.Quests.QuestCompleteCondition>(QuestComponentsLookup.QuestCompleteCondition);
    }

    public void AddQuestCompleteCondition(Code.Features.Quests.QuestCompleteCondition _component) {
        AddComponent(QuestComponentsLookup.QuestCompleteCondition, _component);
    }

    public void ReplaceQuestCompleteCondition(Code.Features.Quests.QuestCompleteCondition _component) {
        ReplaceComponent(QuestComponentsLookup.QuestCompleteCondition, _component);
    }

    /// <summary>
    /// Quest stores a list of step id strings in StepIds.
    /// </summary>
    public Code.Features.Quests.Quest quest { get { return (Code.Features.Quests.Quest)GetComponent(QuestComponentsLookup.Quest); } }
    public bool hasQuest { get { return HasComponent(QuestComponentsLookup.Quest); } }

    /// <summary>
    /// The list goes straight into StepIds with no null or empty check here.
    /// </summary>
    public void AddQuest(System.Collections.Generic.List<string> newStepIds) {
        var index = QuestComponentsLookup.Quest;
        var component = CreateComponent<Code.Features.Quests.Quest>(index);
        component.StepIds = newStepIds;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping components replaces the list the entity exposes; edits made to the list object
    /// itself do not pass through the base entity and fire no event.
    /// </summary>
    public void ReplaceQuest(System.Collections.Generic.List<string> newStepIds) {
        var index = QuestComponentsLookup.Quest;
        var component = CreateComponent<Code.Features.Quests.Quest>(index);
        component.StepIds = newStepIds;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity if no Quest is attached.
    /// </summary>
    public void RemoveQuest() {
        RemoveComponent(QuestComponentsLookup.Quest);
    }

    public Code.Features.Quests.Quest CreateQuest() {
        return this.CreateComponent<Code.Features.Quests.Quest>(QuestComponentsLookup.Quest);
    }

    public void AddQuest(Code.Features.Quests.Quest _component) {
        AddComponent(QuestComponentsLookup.Quest, _component);
    }

    public void ReplaceQuest(Code.Features.Quests.Quest _component) {
        ReplaceComponent(QuestComponentsLookup.Quest, _component);
    }

    /// <summary>
    /// QuestHasStateCondition pairs a QuestId with a State.States value.
    /// </summary>
    public Code.Features.Quests.QuestHasStateCondition questHasStateCondition { get { return (Code.Features.Quests.QuestHasStateCondition)GetComponent(QuestComponentsLookup.QuestHasStateCondition); } }
    public bool hasQuestHasStateCondition { get { return HasComponent(QuestComponentsLookup.QuestHasStateCondition); } }

    /// <summary>
    /// Both fields are written before AddComponent, so a pooled instance cannot keep an old State.
    /// </summary>
    public void AddQuestHasStateCondition(string newQuestId, Code.Features.Quests.State.States newState) {
        var index = QuestComponentsLookup.QuestHasStateCondition;
        var component = CreateComponent<Code.Features.Quests.QuestHasStateCondition>(index);
        component.QuestId = newQuestId;
        component.State = newState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces; both the id and the state must be given.
    /// </summary>
    public void ReplaceQuestHasStateCondition(string newQuestId, Code.Features.Quests.State.States newState) {
        var index = QuestComponentsLookup.QuestHasStateCondition;
        var component = CreateComponent<Code.Features.Quests.QuestHasStateCondition>(index);
        component.QuestId = newQuestId;
        component.State = newState;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when the condition is absent.
    /// </summary>
    public void RemoveQuestHasStateCondition() {
        RemoveComponent(QuestComponentsLookup.QuestHasStateCondition);
    }

    public Code.Features.Quests.QuestHasStateCondition CreateQuestHasStateCondition() {
        return this.CreateComponent<Code.Features.Quests.QuestHasStateCondition>(QuestComponentsLookup.QuestHasStateCondition);
    }

    public void AddQuestHasStateCondition(Code.Features.Quests.QuestHasStateCondition _component) {
        AddComponent(QuestComponentsLookup.QuestHasStateCondition, _component);
    }

    public void ReplaceQuestHasStateCondition(Code.Features.Quests.QuestHasStateCondition _component) {
        ReplaceComponent(QuestComponentsLookup.QuestHasStateCondition, _component);
    }

    /// <summary>
    /// QuestId holds this entity's quest id; ToString shows it after Q(.
    /// </summary>
    public Code.Features.Quests.QuestId questId { get { return (Code.Features.Quests.QuestId)GetComponent(QuestComponentsLookup.QuestId); } }
    public bool hasQuestId { get { return HasComponent(QuestComponentsLookup.QuestId); } }

    /// <summary>
    /// Adding a second QuestId throws in the base entity; use ReplaceQuestId to change it.
    /// </summary>
    public void AddQuestId(string newValue) {
        var index = QuestComponentsLookup.QuestId;
        var component = CreateComponent<Code.Features.Quests.QuestId>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the id; the old instance goes back to the pool.
    /// </summary>
    public void ReplaceQuestId(string newValue) {
        var index = QuestComponentsLookup.QuestId;
        var component = CreateComponent<Code.Features.Quests.QuestId>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if there is no QuestId; after removal ToString no longer shows the Q( part.
    /// </summary>
    public void RemoveQuestId() {
        RemoveComponent(QuestComponentsLookup.QuestId);
    }

    public Code.Features.Quests.QuestId CreateQuestId() {
        return this.CreateComponent<Code.Features.Quests.QuestId>(QuestComponentsLookup.QuestId);
    }

    public void AddQuestId(Code.Features.Quests.QuestId _component) {
        AddComponent(QuestComponentsLookup.QuestId, _component);
    }

    public void ReplaceQuestId(Code.Features.Quests.QuestId _component) {
        ReplaceComponent(QuestComponentsLookup.QuestId, _component);
    }

    /// <summary>
    /// QuestIdRef stores a separate id string from QuestId; ToString reads only QuestId.
    /// </summary>
    public Code.Features.Quests.QuestIdRef questIdRef { get { return (Code.Features.Quests.QuestIdRef)GetComponent(QuestComponentsLookup.QuestIdRef); } }
    public bool hasQuestIdRef { get { return HasComponent(QuestComponentsLookup.QuestIdRef); } }

    /// <summary>
    /// Sets Value on the pooled instance before attaching.
    /// </summary>
    public void AddQuestIdRef(string newValue) {
        var index = QuestComponentsLookup.QuestIdRef;
        var component = CreateComponent<Code.Features.Quests.QuestIdRef>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the referenced id.
    /// </summary>
    public void ReplaceQuestIdRef(string newValue) {
        var index = QuestComponentsLookup.QuestIdRef;
        var component = CreateComponent<Code.Features.Quests.QuestIdRef>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity if absent.
    /// </summary>
    public void RemoveQuestIdRef() {
        RemoveComponent(QuestComponentsLookup.QuestIdRef);
    }

    public Code.Features.Quests.QuestIdRef CreateQuestIdRef() {
        return this.CreateComponent<Code.Features.Quests.QuestIdRef>(QuestComponentsLookup.QuestIdRef);
    }

    public void AddQuestIdRef(Code.Features.Quests.QuestIdRef _component) {
        AddComponent(QuestComponentsLookup.QuestIdRef, _component);
    }

    public void ReplaceQuestIdRef(Code.Features.Quests.QuestIdRef _component) {
        ReplaceComponent(QuestComponentsLookup.QuestIdRef, _component);
    }

    /// <summary>
    /// ResourceAmountReachedCondition stores a list of doubles in Min.
    /// </summary>
    public Code.Features.Quests.ResourceAmountReachedCondition resourceAmountReachedCondition { get { return (Code.Features.Quests.ResourceAmountReachedCondition)GetComponent(QuestComponentsLookup.ResourceAmountReachedCondition); } }
    public bool hasResourceAmountReachedCondition { get { return HasComponent(QuestComponentsLookup.ResourceAmountReachedCondition); } }

    /// <summary>
    /// The list passes to Min unchecked; a null or empty list is accepted here.
    /// </summary>
    public void AddResourceAmountReachedCondition(System.Collections.Generic.List<double> newMin) {
        var index = QuestComponentsLookup.ResourceAmountReachedCondition;
        var component = CreateComponent<Code.Features.Quests.ResourceAmountReachedCondition>(index);
        component.Min = newMin;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces; list contents are not inspected.
    /// </summary>
    public void ReplaceResourceAmountReachedCondition(System.Collections.Generic.List<double> newMin) {
        var index = QuestComponentsLookup.ResourceAmountReachedCondition;
        var component = CreateComponent<Code.Features.Quests.ResourceAmountReachedCondition>(index);
        component.Min = newMin;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when the condition is absent.
    /// </summary>
    public void RemoveResourceAmountReachedCondition() {
        RemoveComponent(QuestComponentsLookup.ResourceAmountReachedCondition);
    }

    public Code.Features.Quests.ResourceAmountReachedCondition CreateResourceAmountReachedCondition() {
        return this.CreateComponent<Code.Features.Quests.ResourceAmountReachedCondition>(QuestComponentsLookup.ResourceAmountReachedCondition);
    }

    public void AddResourceAmountReachedCondition(Code.Features.Quests.ResourceAmountReachedCondition _component) {
        AddComponent(QuestComponentsLookup.ResourceAmountReachedCondition, _component);
    }

    public void ReplaceResourceAmountReachedCondition(Code.Features.Quests.ResourceAmountReachedCondition _component) {
        ReplaceComponent(QuestComponentsLookup.ResourceAmountReachedCondition, _component);
    }

    /// <summary>
    /// RestrictCellInputAction stores a list of tag strings.
    /// </summary>
    public Code.Features.Quests.RestrictCellInputAction restrictCellInputAction { get { return (Code.Features.Quests.RestrictCellInputAction)GetComponent(QuestComponentsLookup.RestrictCellInputAction); } }
    public bool hasRestrictCellInputAction { get { return HasComponent(QuestComponentsLookup.RestrictCellInputAction); } }

    /// <summary>
    /// Assigns Tags with no null or empty check before attaching.
    /// </summary>
    public void AddRestrictCellInputAction(System.Collections.Generic.List<string> newTags) {
        var index = QuestComponentsLookup.RestrictCellInputAction;
        var component = CreateComponent<Code.Features.Quests.RestrictCellInputAction>(index);
        component.Tags = newTags;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the tag list component in one call.
    /// </summary>
    public void ReplaceRestrictCellInputAction(System.Collections.Generic.List<string> newTags) {
        var index = QuestComponentsLookup.RestrictCellInputAction;
        var component = CreateComponent<Code.Features.Quests.RestrictCellInputAction>(index);
        component.Tags = newTags;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity when absent.
    /// </summary>
    public void RemoveRestrictCellInputAction() {
        RemoveComponent(QuestComponentsLookup.RestrictCellInputAction);
    }

    public Code.Features.Quests.RestrictCellInputAction CreateRestrictCellInputAction() {
        return this.CreateComponent<Code.Features.Quests.RestrictCellInputAction>(QuestComponentsLookup.RestrictCellInputAction);
    }

    public void AddRestrictCellInputAction(Code.Features.Quests.RestrictCellInputAction _component) {
        AddComponent(QuestComponentsLookup.RestrictCellInputAction, _component);
    }

    public void ReplaceRestrictCellInputAction(Code.Features.Quests.RestrictCellInputAction _component) {
        ReplaceComponent(QuestComponentsLookup.RestrictCellInputAction, _component);
    }

    /// <summary>
    /// Reward pairs a double Premium with a list of doubles in Resources.
    /// </summary>
    public Code.Features.Quests.Reward reward { get { return (Code.Features.Quests.Reward)GetComponent(QuestComponentsLookup.Reward); } }
    public bool hasReward { get { return HasComponent(QuestComponentsLookup.Reward); } }

    /// <summary>
    /// Both fields are written, so a reused instance cannot keep an old Premium when the list
    /// changes. Negative or zero amounts are not checked here.
    /// </summary>
    public void AddReward(double newPremium, System.Collections.Generic.List<double> newResources) {
        var index = QuestComponentsLookup.Reward;
        var component = CreateComponent<Code.Features.Quests.Reward>(index);
        component.Premium = newPremium;
        component.Resources = newResources;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces with both fields supplied.
    /// </summary>
    public void ReplaceReward(double newPremium, System.Collections.Generic.List<double> newResources) {
        var index = QuestComponentsLookup.Reward;
        var component = CreateComponent<Code.Features.Quests.Reward>(index);
        component.Premium = newPremium;
        component.Resources = newResources;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when no Reward is attached.
    /// </summary>
    public void RemoveReward() {
        RemoveComponent(QuestComponentsLookup.Reward);
    }

    public Code.Features.Quests.Reward CreateReward() {
        return this.CreateComponent<Code.Features.Quests.Reward>(QuestComponentsLookup.Reward);
    }

    public void AddReward(Code.Features.Quests.Reward _component) {
        AddComponent(QuestComponentsLookup.Reward, _component);
    }

    public void ReplaceReward(Code.Features.Quests.Reward _component) {
        ReplaceComponent(QuestComponentsLookup.Reward, _component);
    }

    /// <summary>
    /// SetStateAction stores the State.States value in NewState.
    /// </summary>
    public Code.Features.Quests.SetStateAction setStateAction { get { return (Code.Features.Quests.SetStateAction)GetComponent(QuestComponentsLookup.SetStateAction); } }
    public bool hasSetStateAction { get { return HasComponent(QuestComponentsLookup.SetStateAction); } }

    /// <summary>
    /// Sets NewState before attaching; adding twice throws.
    /// </summary>
    public void AddSetStateAction(Code.Features.Quests.State.States newNewState) {
        var index = QuestComponentsLookup.SetStateAction;
        var component = CreateComponent<Code.Features.Quests.SetStateAction>(index);
        component.NewState = newNewState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the target state.
    /// </summary>
    public void ReplaceSetStateAction(Code.Features.Quests.State.States newNewState) {
        var index = QuestComponentsLookup.SetStateAction;
        var component = CreateComponent<Code.Features.Quests.SetStateAction>(index);
        component.NewState = newNewState;
        ReplaceComponent(index, component);
    }

    public void RemoveSetStateAction() {
        RemoveComponent(QuestComponentsLookup.SetStateAction);
    }

    public Code.Features.Quests.SetStateAction CreateSetStateAction() {
        return this.CreateComponent<Code.Features.Quests.SetStateAction>(QuestComponentsLookup.SetStateAction);
    }

    public void AddSetStateAction(Code.Features.Quests.SetStateAction _component) {
        AddComponent(QuestComponentsLookup.SetStateAction, _component);
    }

    public void ReplaceSetStateAction(Code.Features.Quests.SetStateAction _component) {
        ReplaceComponent(QuestComponentsLookup.SetStateAction, _component);
    }

    /// <summary>
    /// SetUiModeAction stores a GameUiMode.Mode value.
    /// </summary>
    public Code.Features.Quests.SetUiModeAction setUiModeAction { get { return (Code.Features.Quests.SetUiModeAction)GetComponent(QuestComponentsLookup.SetUiModeAction); } }
    public bool hasSetUiModeAction { get { return HasComponent(QuestComponentsLookup.SetUiModeAction); } }

    /// <summary>
    /// Writes Mode before AddComponent.
    /// </summary>
    public void AddSetUiModeAction(Code.Features.GameUiMode.Mode newMode) {
        var index = QuestComponentsLookup.SetUiModeAction;
        var component = CreateComponent<Code.Features.Quests.SetUiModeAction>(index);
        component.Mode = newMode;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the mode.
    /// </summary>
    public void ReplaceSetUiModeAction(Code.Features.GameUiMode.Mode newMode) {
        var index = QuestComponentsLookup.SetUiModeAction;
        var component = CreateComponent<Code.Features.Quests.SetUiModeAction>(index);
        component.Mode = newMode;
        ReplaceComponent(index, component);
    }

    public void RemoveSetUiModeAction() {
        RemoveComponent(QuestComponentsLookup.SetUiModeAction);
    }

    public Code.Features.Quests.SetUiModeAction CreateSetUiModeAction() {
        return this.CreateComponent<Code.Features.Quests.SetUiModeAction>(QuestComponentsLookup.SetUiModeAction);
    }

    public void AddSetUiModeAction(Code.Features.Quests.SetUiModeAction _component) {
        AddComponent(QuestComponentsLookup.SetUiModeAction, _component);
    }

    public void ReplaceSetUiModeAction(Code.Features.Quests.SetUiModeAction _component) {
        ReplaceComponent(QuestComponentsLookup.SetUiModeAction, _component);
    }

    /// <summary>
    /// ShowMessageAction holds Message, a Button flag and a float Delay.
    /// </summary>
    public Code.Features.Quests.ShowMessageAction showMessageAction { get { return (Code.Features.Quests.ShowMessageAction)GetComponent(QuestComponentsLookup.ShowMessageAction); } }
    public bool hasShowMessageAction { get { return HasComponent(QuestComponentsLookup.ShowMessageAction); } }

    /// <summary>
    /// All three fields are written, so a pooled instance cannot keep an old Delay. A negative or
    /// zero Delay is stored as given.
    /// </summary>
    public void AddShowMessageAction(string newMessage, bool newButton, float newDelay) {
        var index = QuestComponentsLookup.ShowMessageAction;
        var component = CreateComponent<Code.Features.Quests.ShowMessageAction>(index);
        component.Message = newMessage;
        component.Button = newButton;
        component.Delay = newDelay;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in a fresh instance with all three values.
    /// </summary>
    public void ReplaceShowMessageAction(string newMessage, bool newButton, float newDelay) {
        var index = QuestComponentsLookup.ShowMessageAction;
        var component = CreateComponent<Code.Features.Quests.ShowMessageAction>(index);
        component.Message = newMessage;
        component.Button = newButton;
        component.Delay = newDelay;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws through the base entity when absent.
    /// </summary>
    public void RemoveShowMessageAction() {
        RemoveComponent(QuestComponentsLookup.ShowMessageAction);
    }

    public Code.Features.Quests.ShowMessageAction CreateShowMessageAction() {
        return this.CreateComponent<Code.Features.Quests.ShowMessageAction>(QuestComponentsLookup.ShowMessageAction);
    }

    public void AddShowMessageAction(Code.Features.Quests.ShowMessageAction _component) {
        AddComponent(QuestComponentsLookup.ShowMessageAction, _component);
    }

    public void ReplaceShowMessageAction(Code.Features.Quests.ShowMessageAction _component) {
        ReplaceComponent(QuestComponentsLookup.ShowMessageAction, _component);
    }

    /// <summary>
    /// State holds a State.States value; the same enum type is used by SetStateAction and
    /// QuestHasStateCondition.
    /// </summary>
    public Code.Features.Quests.State state { get { return (Code.Features.Quests.State)GetComponent(QuestComponentsLookup.State); } }
    public bool hasState { get { return HasComponent(QuestComponentsLookup.State); } }

    /// <summary>
    /// Adding State twice throws; later changes should go through ReplaceState.
    /// </summary>
    public void AddState(Code.Features.Quests.State.States newValue) {
        var index = QuestComponentsLookup.State;
        var component = CreateComponent<Code.Features.Quests.State>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces. Each call fires a replace event even when newValue equals the current
    /// value, because a new instance is swapped in.
    /// </summary>
    public void ReplaceState(Code.Features.Quests.State.States newValue) {
        var index = QuestComponentsLookup.State;
        var component = CreateComponent<Code.Features.Quests.State>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when the entity has no State.
    /// </summary>
    public void RemoveState() {
        RemoveComponent(QuestComponentsLookup.State);
    }

    public Code.Features.Quests.State CreateState() {
        return this.CreateComponent<Code.Features.Quests.State>(QuestComponentsLookup.State);
    }

    public void AddState(Code.Features.Quests.State _component) {
        AddComponent(QuestComponentsLookup.State, _component);
    }

    public void ReplaceState(Code.Features.Quests.State _component) {
        ReplaceComponent(QuestComponentsLookup.State, _component);
    }

    /// <summary>
    /// True while the StepAction marker is attached.
    /// </summary>
    public bool isStepAction {
        get { return HasComponent(QuestComponentsLookup.StepAction); }
        set {
            // Only a real change reaches the base entity, so neither the add-twice nor the
            // remove-missing exception can occur.
            if (value != isStepAction) {
                if (value) {
                    AddComponent(QuestComponentsLookup.StepAction, stepActionComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.StepAction);
                }
            }
        }
    }
    /// <summary>
    /// Shared StepAction instance.
    /// </summary>
    private static readonly Code.Features.Quests.StepAction stepActionComponent = new Code.Features.Quests.StepAction();

    /// <summary>
    /// StepActivationActions stores a list of action id strings.
    /// </summary>
    public Code.Features.Quests.StepActivationActions stepActivationActions { get { return (Code.Features.Quests.StepActivationActions)GetComponent(QuestComponentsLookup.StepActivationActions); } }
    public bool hasStepActivationActions { get { return HasComponent(QuestComponentsLookup.StepActivationActions); } }

    /// <summary>
    /// The list goes into ActionIds unchecked.
    /// </summary>
    public void AddStepActivationActions(System.Collections.Generic.List<string> newActionIds) {
        var index = QuestComponentsLookup.StepActivationActions;
        var component = CreateComponent<Code.Features.Quests.StepActivationActions>(index);
        component.ActionIds = newActionIds;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the id list.
    /// </summary>
    public void ReplaceStepActivationActions(System.Collections.Generic.List<string> newActionIds) {
        var index = QuestComponentsLookup.StepActivationActions;
        var component = CreateComponent<Code.Features.Quests.StepActivationActions>(index);
        component.ActionIds = newActionIds;
        ReplaceComponent(index, component);
    }

    public void RemoveStepActivationActions() {
        RemoveComponent(QuestComponentsLookup.StepActivationActions);
    }

    public Code.Features.Quests.StepActivationActions CreateStepActivationActions() {
        return this.CreateComponent<Code.Features.Quests.StepActivationActions>(QuestComponentsLookup.StepActivationActions);
    }

    public void AddStepActivationActions(Code.Features.Quests.StepActivationActions _component) {
        AddComponent(QuestComponentsLookup.StepActivationActions, _component);
    }

    public void ReplaceStepActivationActions(Code.Features.Quests.StepActivationActions _component) {
        ReplaceComponent(QuestComponentsLookup.StepActivationActions, _component);
    }

    /// <summary>
    /// True while the Step marker is attached.
    /// </summary>
    public bool isStep {
        get { return HasComponent(QuestComponentsLookup.Step); }
        set {
            // Setting the current value is ignored.
            if (value != isStep) {
                if (value) {
                    AddComponent(QuestComponentsLookup.Step, stepComponent);
                } else {
                    RemoveComponent(QuestComponentsLookup.Step);
                }
            }
        }
    }
    /// <summary>
    /// Single shared Step instance.
    /// </summary>
    private static readonly Code.Features.Quests.Step stepComponent = new Code.Features.Quests.Step();

    /// <summary>
    /// StepId holds this entity's step id; ToString shows it after S(.
    /// </summary>
    public Code.Features.Quests.StepId stepId { get { return (Code.Features.Quests.StepId)GetComponent(QuestComponentsLookup.StepId); } }
    public bool hasStepId { get { return HasComponent(QuestComponentsLookup.StepId); } }

    /// <summary>
    /// Adding twice throws; use ReplaceStepId to change the id.
    /// </summary>
    public void AddStepId(string newValue) {
        var index = QuestComponentsLookup.StepId;
        var component = CreateComponent<Code.Features.Quests.StepId>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the step id.
    /// </summary>
    public void ReplaceStepId(string newValue) {
        var index = QuestComponentsLookup.StepId;
        var component = CreateComponent<Code.Features.Quests.StepId>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveStepId() {
        RemoveComponent(QuestComponentsLookup.StepId);
    }

    public Code.Features.Quests.StepId CreateStepId() {
        return this.CreateComponent<Code.Features.Quests.StepId>(QuestComponentsLookup.StepId);
    }

    public void AddStepId(Code.Features.Quests.StepId _component) {
        AddComponent(QuestComponentsLookup.StepId, _component);
    }

    public void ReplaceStepId(Code.Features.Quests.StepId _component) {
        ReplaceComponent(QuestComponentsLookup.StepId, _component);
    }

    /// <summary>
    /// StepIdRef holds a separate id string from StepId and does not appear in ToString.
    /// </summary>
    public Code.Features.Quests.StepIdRef stepIdRef { get { return (Code.Features.Quests.StepIdRef)GetComponent(QuestComponentsLookup.StepIdRef); } }
    public bool hasStepIdRef { get { return HasComponent(QuestComponentsLookup.StepIdRef); } }

    /// <summary>
    /// Sets Value before attaching.
    /// </summary>
    public void AddStepIdRef(string newValue) {
        var index = QuestComponentsLookup.StepIdRef;
        var component = CreateComponent<Code.Features.Quests.StepIdRef>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceStepIdRef(string newValue) {
        var index = QuestComponentsLookup.StepIdRef;
        var component = CreateComponent<Code.Features.Quests.StepIdRef>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveStepIdRef() {
        RemoveComponent(QuestComponentsLookup.StepIdRef);
    }

    public Code.Features.Quests.StepIdRef CreateStepIdRef() {
        return this.CreateComponent<Code.Features.Quests.StepIdRef>(QuestComponentsLookup.StepIdRef);
    }

    public void AddStepIdRef(Code.Features.Quests.StepIdRef _component) {
        AddComponent(QuestComponentsLookup.StepIdRef, _component);
    }

    public void ReplaceStepIdRef(Code.Features.Quests.StepIdRef _component) {
        ReplaceComponent(QuestComponentsLookup.StepIdRef, _component);
    }

    /// <summary>
    /// StepNext stores a list of step id strings.
    /// </summary>
    public Code.Features.Quests.StepNext stepNext { get { return (Code.Features.Quests.StepNext)GetComponent(QuestComponentsLookup.StepNext); } }
    public bool hasStepNext { get { return HasComponent(QuestComponentsLookup.StepNext); } }

    /// <summary>
    /// The list is assigned unchecked; an empty list is accepted.
    /// </summary>
    public void AddStepNext(System.Collections.Generic.List<string> newStepIds) {
        var index = QuestComponentsLookup.StepNext;
        var component = CreateComponent<Code.Features.Quests.StepNext>(index);
        component.StepIds = newStepIds;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the list component.
    /// </summary>
    public void ReplaceStepNext(System.Collections.Generic.List<string> newStepIds) {
        var index = QuestComponentsLookup.StepNext;
        var component = CreateComponent<Code.Features.Quests.StepNext>(index);
        component.StepIds = newStepIds;
        ReplaceComponent(index, component);
    }

    public void RemoveStepNext() {
        RemoveComponent(QuestComponentsLookup.StepNext);
    }

    public Code.Features.Quests.StepNext CreateStepNext() {
        return this.CreateComponent<Code.Features.Quests.StepNext>(QuestComponentsLookup.StepNext);
    }

    public void AddStepNext(Code.Features.Quests.StepNext _component) {
        AddComponent(QuestComponentsLookup.StepNext, _component);
    }

    public void ReplaceStepNext(Code.Features.Quests.StepNext _component) {
        ReplaceComponent(QuestComponentsLookup.StepNext, _component);
    }

    /// <summary>
    /// Subconditions stores a list of id strings in Value.
    /// </summary>
    public Code.Features.Quests.Subconditions subconditions { get { return (Code.Features.Quests.Subconditions)GetComponent(QuestComponentsLookup.Subconditions); } }
    public bool hasSubconditions { get { return HasComponent(QuestComponentsLookup.Subconditions); } }

    /// <summary>
    /// No null or empty check on the list here.
    /// </summary>
    public void AddSubconditions(System.Collections.Generic.List<string> newValue) {
        var index = QuestComponentsLookup.Subconditions;
        var component = CreateComponent<Code.Features.Quests.Subconditions>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the subcondition list.
    /// </summary>
    public void ReplaceSubconditions(System.Collections.Generic.List<string> newValue) {
        var index = QuestComponentsLookup.Subconditions;
        var component = CreateComponent<Code.Features.Quests.Subconditions>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSubconditions() {
        RemoveComponent(QuestComponentsLookup.Subconditions);
    }

    public Code.Features.Quests.Subconditions CreateSubconditions() {
        return this.CreateComponent<Code.Features.Quests.Subconditions>(QuestComponentsLookup.Subconditions);
    }

    public void AddSubconditions(Code.Features.Quests.Subconditions _component) {
        AddComponent(QuestComponentsLookup.Subconditions, _component);
    }

    public void ReplaceSubconditions(Code.Features.Quests.Subconditions _component) {
        ReplaceComponent(QuestComponentsLookup.Subconditions, _component);
    }

    /// <summary>
    /// SuppressSaveAction pairs a Reason string with an Activate flag.
    /// </summary>
    public Code.Features.Quests.SuppressSaveAction suppressSaveAction { get { return (Code.Features.Quests.SuppressSaveAction)GetComponent(QuestComponentsLookup.SuppressSaveAction); } }
    public bool hasSuppressSaveAction { get { return HasComponent(QuestComponentsLookup.SuppressSaveAction); } }

    /// <summary>
    /// Both fields are written, so Activate cannot carry over from a reused instance.
    /// </summary>
    public void AddSuppressSaveAction(string newReason, bool newActivate) {
        var index = QuestComponentsLookup.SuppressSaveAction;
        var component = CreateComponent<Code.Features.Quests.SuppressSaveAction>(index);
        component.Reason = newReason;
        component.Activate = newActivate;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces with both values.
    /// </summary>
    public void ReplaceSuppressSaveAction(string newReason, bool newActivate) {
        var index = QuestComponentsLookup.SuppressSaveAction;
        var component = CreateComponent<Code.Features.Quests.SuppressSaveAction>(index);
        component.Reason = newReason;
        component.Activate = newActivate;
        ReplaceComponent(index, component);
    }

    public void RemoveSuppressSaveAction() {
        RemoveComponent(QuestComponentsLookup.SuppressSaveAction);
    }

    public Code.Features.Quests.SuppressSaveAction CreateSuppressSaveAction() {
        return this.CreateComponent<Code.Features.Quests.SuppressSaveAction>(QuestComponentsLookup.SuppressSaveAction);
    }

    public void AddSuppressSaveAction(Code.Features.Quests.SuppressSaveAction _component) {
        AddComponent(QuestComponentsLookup.SuppressSaveAction, _component);
    }

    public void ReplaceSuppressSaveAction(Code.Features.Quests.SuppressSaveAction _component) {
        ReplaceComponent(QuestComponentsLookup.SuppressSaveAction, _component);
    }

    /// <summary>
    /// TileHasBuildingCondition pairs a TileTag with a BuildingType.
    /// </summary>
    public Code.Features.Quests.TileHasBuildingCondition tileHasBuildingCondition { get { return (Code.Features.Quests.TileHasBuildingCondition)GetComponent(QuestComponentsLookup.TileHasBuildingCondition); } }
    public bool hasTileHasBuildingCondition { get { return HasComponent(QuestComponentsLookup.TileHasBuildingCondition); } }

    /// <summary>
    /// Writes both fields before attaching; adding twice throws.
    /// </summary>
    public void AddTileHasBuildingCondition(string newTileTag, Code.Features.BuildingType newBuildingType) {
        var index = QuestComponentsLookup.TileHasBuildingCondition;
        var component = CreateComponent<Code.Features.Quests.TileHasBuildingCondition>(index);
        component.TileTag = newTileTag;
        component.BuildingType = newBuildingType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces; both values are required.
    /// </summary>
    public void ReplaceTileHasBuildingCondition(string newTileTag, Code.Features.BuildingType newBuildingType) {
        var index = QuestComponentsLookup.TileHasBuildingCondition;
        var component = CreateComponent<Code.Features.Quests.TileHasBuildingCondition>(index);
        component.TileTag = newTileTag;
        component.BuildingType = newBuildingType;
        ReplaceComponent(index, component);
    }

    public void RemoveTileHasBuildingCondition() {
        RemoveComponent(QuestComponentsLookup.TileHasBuildingCondition);
    }

    public Code.Features.Quests.TileHasBuildingCondition CreateTileHasBuildingCondition() {
        return this.CreateComponent<Code.Features.Quests.TileHasBuildingCondition>(QuestComponentsLookup.TileHasBuildingCondition);
    }

    public void AddTileHasBuildingCondition(Code.Features.Quests.TileHasBuildingCondition _component) {
        AddComponent(QuestComponentsLookup.TileHasBuildingCondition, _component);
    }

    public void ReplaceTileHasBuildingCondition(Code.Features.Quests.TileHasBuildingCondition _component) {
        ReplaceComponent(QuestComponentsLookup.TileHasBuildingCondition, _component);
    }

    /// <summary>
    /// TileHasLevelCondition pairs a TileTag with an int Level.
    /// </summary>
    public Code.Features.Quests.TileHasLevelCondition tileHasLevelCondition { get { return (Code.Features.Quests.TileHasLevelCondition)GetComponent(QuestComponentsLookup.TileHasLevelCondition); } }
    public bool hasTileHasLevelCondition { get { return HasComponent(QuestComponentsLookup.TileHasLevelCondition); } }

    /// <summary>
    /// Level is stored without a range check; 0 or a negative value passes unchanged.
    /// </summary>
    public void AddTileHasLevelCondition(string newTileTag, int newLevel) {
        var index = QuestComponentsLookup.TileHasLevelCondition;
        var component = CreateComponent<Code.Features.Quests.TileHasLevelCondition>(index);
        component.TileTag = newTileTag;
        component.Level = newLevel;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces both fields.
    /// </summary>
    public void ReplaceTileHasLevelCondition(string newTileTag, int newLevel) {
        var index = QuestComponentsLookup.TileHasLevelCondition;
        var component = CreateComponent<Code.Features.Quests.TileHasLevelCondition>(index);
        component.TileTag = newTileTag;
        component.Level = newLevel;
        ReplaceComponent(index, component);
    }

    public void RemoveTileHasLevelCondition() {
        RemoveComponent(QuestComponentsLookup.TileHasLevelCondition);
    }

    public Code.Features.Quests.TileHasLevelCondition CreateTileHasLevelCondition() {
        return this.CreateComponent<Code.Features.Quests.TileHasLevelCondition>(QuestComponentsLookup.TileHasLevelCondition);
    }

    public void AddTileHasLevelCondition(Code.Features.Quests.TileHasLevelCondition _component) {
        AddComponent(QuestComponentsLookup.TileHasLevelCondition, _component);
    }

    public void ReplaceTileHasLevelCondition(Code.Features.Quests.TileHasLevelCondition _component) {
        ReplaceComponent(QuestComponentsLookup.TileHasLevelCondition, _component);
    }

    /// <summary>
    /// TileIsPlayerOwnedCondition stores a single TileTag.
    /// </summary>
    public Code.Features.Quests.TileIsPlayerOwnedCondition tileIsPlayerOwnedCondition { get { return (Code.Features.Quests.TileIsPlayerOwnedCondition)GetComponent(QuestComponentsLookup.TileIsPlayerOwnedCondition); } }
    public bool hasTileIsPlayerOwnedCondition { get { return HasComponent(QuestComponentsLookup.TileIsPlayerOwnedCondition); } }

    /// <summary>
    /// Sets TileTag before attaching.
    /// </summary>
    public void AddTileIsPlayerOwnedCondition(string newTileTag) {
        var index = QuestComponentsLookup.TileIsPlayerOwnedCondition;
        var component = CreateComponent<Code.Features.Quests.TileIsPlayerOwnedCondition>(index);
        component.TileTag = newTileTag;
        AddComponent(index, component);
    }

    public void ReplaceTileIsPlayerOwnedCondition(string newTileTag) {
        var index = QuestComponentsLookup.TileIsPlayerOwnedCondition;
        var component = CreateComponent<Code.Features.Quests.TileIsPlayerOwnedCondition>(index);
        component.TileTag = newTileTag;
        ReplaceComponent(index, component);
    }

    public void RemoveTileIsPlayerOwnedCondition() {
        RemoveComponent(QuestComponentsLookup.TileIsPlayerOwnedCondition);
    }

    public Code.Features.Quests.TileIsPlayerOwnedCondition CreateTileIsPlayerOwnedCondition() {
        return this.CreateComponent<Code.Features.Quests.TileIsPlayerOwnedCondition>(QuestComponentsLookup.TileIsPlayerOwnedCondition);
    }

    public void AddTileIsPlayerOwnedCondition(Code.Features.Quests.TileIsPlayerOwnedCondition _component) {
        AddComponent(QuestComponentsLookup.TileIsPlayerOwnedCondition, _component);
    }

    public void ReplaceTileIsPlayerOwnedCondition(Code.Features.Quests.TileIsPlayerOwnedCondition _component) {
        ReplaceComponent(QuestComponentsLookup.TileIsPlayerOwnedCondition, _component);
    }

    /// <summary>
    /// TileTagSelectedCondition stores a single TileTag.
    /// </summary>
    public Code.Features.Quests.TileTagSelectedCondition tileTagSelectedCondition { get { return (Code.Features.Quests.TileTagSelectedCondition)GetComponent(QuestComponentsLookup.TileTagSelectedCondition); } }
    public bool hasTileTagSelectedCondition { get { return HasComponent(QuestComponentsLookup.TileTagSelectedCondition); } }

    /// <summary>
    /// Writes the tag on the pooled instance, then adds it.
    /// </summary>
    public void AddTileTagSelectedCondition(string newTileTag) {
        var index = QuestComponentsLookup.TileTagSelectedCondition;
        var component = CreateComponent<Code.Features.Quests.TileTagSelectedCondition>(index);
        component.TileTag = newTileTag;
        AddComponent(index, component);
    }

    public void ReplaceTileTagSelectedCondition(string newTileTag) {
        var index = QuestComponentsLookup.TileTagSelectedCondition;
        var component = CreateComponent<Code.Features.Quests.TileTagSelectedCondition>(index);
        component.TileTag = newTileTag;
        ReplaceComponent(index, component);
    }

    public void RemoveTileTagSelectedCondition() {
        RemoveComponent(QuestComponentsLookup.TileTagSelectedCondition);
    }

    public Code.Features.Quests.TileTagSelectedCondition CreateTileTagSelectedCondition() {
        return this.CreateComponent<Code.Features.Quests.TileTagSelectedCondition>(QuestComponentsLookup.TileTagSelectedCondition);
    }

    public void AddTileTagSelectedCondition(Code.Features.Quests.TileTagSelectedCondition _component) {
        AddComponent(QuestComponentsLookup.TileTagSelectedCondition, _component);
    }

    public void ReplaceTileTagSelectedCondition(Code.Features.Quests.TileTagSelectedCondition _component) {
        ReplaceComponent(QuestComponentsLookup.TileTagSelectedCondition, _component);
    }

    /// <summary>
    /// UiButtonPressedCondition stores a UiTag string.
    /// </summary>
    public Code.Features.Quests.UiButtonPressedCondition uiButtonPressedCondition { get { return (Code.Features.Quests.UiButtonPressedCondition)GetComponent(QuestComponentsLookup.UiButtonPressedCondition); } }
    public bool hasUiButtonPressedCondition { get { return HasComponent(QuestComponentsLookup.UiButtonPressedCondition); } }

    /// <summary>
    /// Sets UiTag before attaching; adding twice throws.
    /// </summary>
    public void AddUiButtonPressedCondition(string newUiTag) {
        var index = QuestComponentsLookup.UiButtonPressedCondition;
        var component = CreateComponent<Code.Features.Quests.UiButtonPressedCondition>(index);
        component.UiTag = newUiTag;
        AddComponent(index, component);
    }

    public void ReplaceUiButtonPressedCondition(string newUiTag) {
        var index = QuestComponentsLookup.UiButtonPressedCondition;
        var component = CreateComponent<Code.Features.Quests.UiButtonPressedCondition>(index);
        component.UiTag = newUiTag;
        ReplaceComponent(index, component);
    }

    public void RemoveUiButtonPressedCondition() {
        RemoveComponent(QuestComponentsLookup.UiButtonPressedCondition);
    }

    public Code.Features.Quests.UiButtonPressedCondition CreateUiButtonPressedCondition() {
        return this.CreateComponent<Code.Features.Quests.UiButtonPressedCondition>(QuestComponentsLookup.UiButtonPressedCondition);
    }

    public void AddUiButtonPressedCondition(Code.Features.Quests.UiButtonPressedCondition _component) {
        AddComponent(QuestComponentsLookup.UiButtonPressedCondition, _component);
    }

    public void ReplaceUiButtonPressedCondition(Code.Features.Quests.UiButtonPressedCondition _component) {
        ReplaceComponent(QuestComponentsLookup.UiButtonPressedCondition, _component);
    }

    /// <summary>
    /// ZoomToHexAction stores a single Tag.
    /// </summary>
    public Code.Features.Quests.ZoomToHexAction zoomToHexAction { get { return (Code.Features.Quests.ZoomToHexAction)GetComponent(QuestComponentsLookup.ZoomToHexAction); } }
    public bool hasZoomToHexAction { get { return HasComponent(QuestComponentsLookup.ZoomToHexAction); } }

    /// <summary>
    /// Writes Tag before AddComponent.
    /// </summary>
    public void AddZoomToHexAction(string newTag) {
        var index = QuestComponentsLookup.ZoomToHexAction;
        var component = CreateComponent<Code.Features.Quests.ZoomToHexAction>(index);
        component.Tag = newTag;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the tag.
    /// </summary>
    public void ReplaceZoomToHexAction(string newTag) {
        var index = QuestComponentsLookup.ZoomToHexAction;
        var component = CreateComponent<Code.Features.Quests.ZoomToHexAction>(index);
        component.Tag = newTag;
        ReplaceComponent(index, component);
    }

    public void RemoveZoomToHexAction() {
        RemoveComponent(QuestComponentsLookup.ZoomToHexAction);
    }

    public Code.Features.Quests.ZoomToHexAction CreateZoomToHexAction() {
        return this.CreateComponent<Code.Features.Quests.ZoomToHexAction>(QuestComponentsLookup.ZoomToHexAction);
    }

    public void AddZoomToHexAction(Code.Features.Quests.ZoomToHexAction _component) {
        AddComponent(QuestComponentsLookup.ZoomToHexAction, _component);
    }

    public void ReplaceZoomToHexAction(Code.Features.Quests.ZoomToHexAction _component) {
        ReplaceComponent(QuestComponentsLookup.ZoomToHexAction, _component);
    }

    /// <summary>
    /// Builds a one-line label with the quest-side ids first and the base entity's own description
    /// after them. The result is stored in the base cache field so that repeat calls cost nothing.
    /// </summary>
    public override string ToString() {
        // The base entity clears _toStringCache when a component is added, replaced or removed, so
        // the label is rebuilt on the first call after any such change.
        if (_toStringCache != null) {
            return _toStringCache;
        }

        // Called for its side effect: the base implementation writes its description into
        // _toStringCache and makes sure _toStringBuilder exists. It must run before the builder is
        // cleared, because it builds that text in the same builder.
        base.ToString();
        // Empties the shared builder, which now holds the base text, so the quest prefix starts
        // from nothing.
        _toStringBuilder.Length = 0;

        // A leading exclamation mark marks an entity with the Listening marker.
        if (isListening) {
            _toStringBuilder.Append("!");
        }
        // Each id follows a short tag and its own opening bracket. For example, QuestId q1 with
        // StepId s2 and no other ids gives Q(q1 S(s2 at this point.
        if (hasQuestId) {
            _toStringBuilder.Append("Q(");
            _toStringBuilder.Append(questId.Value);
        }
        if (hasStepId) {
            _toStringBuilder.Append(" S(");
            _toStringBuilder.Append(stepId.Value);
        }
        // The condition tag is preceded by two spaces, so a quest and condition pair reads Q(q1
        // C(c3.
        if (hasConditionId) {
            _toStringBuilder.Append("  C(");
            _toStringBuilder.Append(conditionId.Value);
        }
        // The action tag also uses two leading spaces and comes last among the ids.
        if (hasActionId) {
            _toStringBuilder.Append("  A(");
            _toStringBuilder.Append(actionId.Value);
        }
        // One closing bracket and bar is appended whatever ids were present; an entity with none
        // of them starts with ) | alone.
        _toStringBuilder.Append(") | ");
        // Appends the base description captured by the base call, giving for example !Q(q1 S(s2) |
        // followed by that text.
        _toStringBuilder.Append(_toStringCache);
        // Overwrites the base cache with the combined text, so later calls return it at the first
        // check until a component change clears it.
        _toStringCache = _toStringBuilder.ToString();

        return _toStringCache;
    }
}
