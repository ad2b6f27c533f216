/*
 * Constructs the GameMetaState Entitas context and adds singleton accessors for seven components:
 * MaxLand, Prestige, the two quest step/completion lists, QuestVersion, Resets and SaveGameInfo.
 * Each follows one pattern. A group lookup finds the one entity holding the component. Set creates
 * it and throws if it already exists. Replace updates it in place or delegates to Set. Remove
 * destroys the holding entity.
 */
using System.Collections.Generic;
using Entitas;

using Code.Features.LoadSave;
using Code.Features.Quests;

public sealed partial class GameMetaStateContext : Context<GameMetaStateEntity> {

    /// <summary>
    /// The base arguments are the component-slot count (9), the starting entity creation index (0),
    /// and a ContextInfo that carries the lookup's names and types. The count must agree with the
    /// length of those arrays.
    /// </summary>
    public GameMetaStateContext()
        : base(9, 0, new ContextInfo("GameMetaState", GameMetaStateComponentsLookup.componentNames, GameMetaStateComponentsLookup.componentTypes)) {
    }

    /// <summary>
    /// Entitas caches one group per matcher, so repeated reads reuse the same group.
    /// GetSingleEntity yields null when no entity holds MaxLand.
    /// </summary>
    public GameMetaStateEntity maxLandEntity { get { return GetGroup(GameMetaStateMatcher.MaxLand).GetSingleEntity(); } }
    /// <summary>
    /// With no holder entity this dereferences null. Callers test hasMaxLand before reading.
    /// </summary>
    public Code.Features.MaxLand maxLand { get { return maxLandEntity.maxLand; } }
    public bool hasMaxLand { get { return maxLandEntity != null; } }

    public GameMetaStateEntity SetMaxLand(int newValue) {
        // A second Set throws even when the value is unchanged. Use ReplaceMaxLand to overwrite.
        if (hasMaxLand) {
            throw new EntitasException("Could not set MaxLand!\n" + this + " already has an entity with Code.Features.MaxLand!",
                "You should check if the context already has a maxLandEntity before setting it or use context.ReplaceMaxLand().");
        }
        var entity = CreateEntity();
        entity.AddMaxLand(newValue);
        return entity;
    }

    public void ReplaceMaxLand(int newValue) {
        var entity = maxLandEntity;
        // Replace works whether or not MaxLand exists. With no holder it creates one through
        // SetMaxLand; otherwise it replaces the component on the existing entity.
        if (entity == null) {
            entity = SetMaxLand(newValue);
        } else {
            entity.ReplaceMaxLand(newValue);
        }
    }

    public void RemoveMaxLand() {
        // Destroys the holder entity itself, so any other component added to that entity goes with
        // it.
        DestroyEntity(maxLandEntity);
    }

    public GameMetaStateEntity prestigeEntity { get { return GetGroup(GameMetaStateMatcher.Prestige).GetSingleEntity(); } }
    public Code.Features.PrestigeComponent prestige { get { return prestigeEntity.prestige; } }
    public bool hasPrestige { get { return prestigeEntity != null; } }

    /// <summary>
    /// Prestige is stored as a double, while MaxLand, QuestVersion and Resets take ints.
    /// </summary>
    public GameMetaStateEntity SetPrestige(double newValue) {
        if (hasPrestige) {
            throw new EntitasException("Could not set Prestige!\n" + this + " already has an entity with Code.Features.PrestigeComponent!",
                "You should check if the context already has a prestigeEntity before setting it or use context.ReplacePrestige().");
        }
        var entity = CreateEntity();
        entity.AddPrestige(newValue);
        return entity;
    }

    public void ReplacePrestige(double newValue) {
        var entity = prestigeEntity;
        if (entity == null) {
            entity = SetPrestige(newValue);
        } else {
            entity.ReplacePrestige(newValue);
        }
    }

    public void RemovePrestige() {
        DestroyEntity(prestigeEntity);
    }

    public GameMetaStateEntity questActiveStepStateEntity { get { return GetGroup(GameMetaStateMatcher.QuestActiveStepState).GetSingleEntity(); } }
    public Code.Features.Quests.QuestActiveStepState questActiveStepState { get { return questActiveStepStateEntity.questActiveStepState; } }
    public bool hasQuestActiveStepState { get { return questActiveStepStateEntity != null; } }

    /// <summary>
    /// The list is passed to AddQuestActiveStepState as is. The context makes no copy of its own
    /// before handing it over.
    /// </summary>
    public GameMetaStateEntity SetQuestActiveStepState(List<string> newActiveSteps) {
        if (hasQuestActiveStepState) {
            throw new EntitasException("Could not set QuestActiveStepState!\n" + this + " already has an entity with Code.Features.Quests.QuestActiveStepState!",
                "You should check if the context already has a questActiveStepStateEntity before setting it or use context.ReplaceQuestActiveStepState().");
        }
        var entity = CreateEntity();
        entity.AddQuestActiveStepState(newActiveSteps);
        return entity;
    }

    public void ReplaceQuestActiveStepState(List<string> newActiveSteps) {
        var entity = questActiveStepStateEntity;
        if (entity == null) {
            entity = SetQuestActiveStepState(newActiveSteps);
        } else {
            entity.ReplaceQuestActiveStepState(newActiveSteps);
        }
    }

    public void RemoveQuestActiveStepState() {
        DestroyEntity(questActiveStepStateEntity);
    }

    public GameMetaStateEntity questCompletedStateEntity { get { return GetGroup(GameMetaStateMatcher.QuestCompletedState).GetSingleEntity(); } }
    public Code.Features.Quests.QuestCompletedState questCompletedState { get { return questCompletedStateEntity.questCompletedState; } }
    public bool hasQuestCompletedState { get { return questCompletedStateEntity != null; } }

    /// <summary>
    /// Same singleton contract for the completed-quest list. Set throws if a holder already exists,
    /// and Replace covers both cases.
    /// </summary>
    public GameMetaStateEntity SetQuestCompletedState(List<string> newCompletedQuests) {
        if (hasQuestCompletedState) {
            throw new EntitasException("Could not set QuestCompletedState!\n" + this + " already has an entity with Code.Features.Quests.QuestCompletedState!",
                "You should check if the context already has a questCompletedStateEntity before setting it or use context.ReplaceQuestCompletedState().");
        }
        var entity = CreateEntity();
        entity.AddQuestCompletedState(newCompletedQuests);
        return entity;
    }

    public void ReplaceQuestCompletedState(List<string> newCompletedQuests) {
        var entity = questCompletedStateEntity;
        if (entity == null) {
            entity = SetQuestCompletedState(newCompletedQuests);
        } else {
            entity.ReplaceQuestCompletedState(newCompletedQuests);
        }
    }

    public void RemoveQuestCompletedState() {
        DestroyEntity(questCompletedStateEntity);
    }

    public GameMetaStateEntity questVersionEntity { get { return GetGroup(GameMetaStateMatcher.QuestVersion).GetSingleEntity(); } }
    public Code.Features.Quests.QuestVersion questVersion { get { return questVersionEntity.questVersion; } }
    public bool hasQuestVersion { get { return questVersionEntity != null; } }

    /// <summary>
    /// QuestVersion is a separate singleton from the quest lists. Replacing either list leaves it
    /// untouched.
    /// </summary>
    public GameMetaStateEntity SetQuestVersion(int newValue) {
        if (hasQuestVersion) {
            throw new EntitasException("Could not set QuestVersion!\n" + this + " already has an entity with Code.Features.Quests.QuestVersion!",
                "You should check if the context already has a questVersionEntity before setting it or use context.ReplaceQuestVersion().");
        }
        var entity = CreateEntity();
        entity.AddQuestVersion(newValue);
        return entity;
    }

    public void ReplaceQuestVersion(int newValue) {
        var entity = questVersionEntity;
        if (entity == null) {
            entity = SetQuestVersion(newValue);
        } else {
            entity.ReplaceQuestVersion(newValue);
        }
    }

    public void RemoveQuestVersion() {
        DestroyEntity(questVersionEntity);
    }

    public GameMetaStateEntity resetsEntity { get { return GetGroup(GameMetaStateMatcher.Resets).GetSingleEntity(); } }
    public Code.Features.Resets resets { get { return resetsEntity.resets; } }
    public bool hasResets { get { return resetsEntity != null; } }

    /// <summary>
    /// Resets holds a single int. Changing it goes through ReplaceResets, since a second SetResets
    /// throws.
    /// </summary>
    public GameMetaStateEntity SetResets(int newValue) {
        if (hasResets) {
            throw new EntitasException("Could not set Resets!\n" + this + " already has an entity with Code.Features.Resets!",
                "You should check if the context already has a resetsEntity before setting it or use context.ReplaceResets().");
        }
        var entity = CreateEntity();
        entity.AddResets(newValue);
        return entity;
    }

    public void ReplaceResets(int newValue) {
        var entity = resetsEntity;
        if (entity == null) {
            entity = SetResets(newValue);
        } else {
            entity.ReplaceResets(newValue);
        }
    }

    public void RemoveResets() {
        DestroyEntity(resetsEntity);
    }

    public GameMetaStateEntity saveGameInfoEntity { get { return GetGroup(GameMetaStateMatcher.SaveGameInfo).GetSingleEntity(); } }
    public Code.Features.LoadSave.SaveGameInfo saveGameInfo { get { return saveGameInfoEntity.saveGameInfo; } }
    public bool hasSaveGameInfo { get { return saveGameInfoEntity != null; } }

    /// <summary>
    /// The five values are forwarded in declared order: save start, initial build version, initial
    /// app version, dirty flag and dm flag. Both bool parameters sit side by side, so swapping
    /// newDirty and newDm compiles but stores them reversed.
    /// </summary>
    public GameMetaStateEntity SetSaveGameInfo(System.DateTimeOffset newSaveStart, int newInitialBuildVersion, string newInitialAppVersion, bool newDirty, bool newDm) {
        if (hasSaveGameInfo) {
            throw new EntitasException("Could not set SaveGameInfo!\n" + this + " already has an entity with Code.Features.LoadSave.SaveGameInfo!",
                "You should check if the context already has a saveGameInfoEntity before setting it or use context.ReplaceSaveGameInfo().");
        }
        var entity = CreateEntity();
        entity.AddSaveGameInfo(newSaveStart, newInitialBuildVersion, newInitialAppVersion, newDirty, newDm);
        return entity;
    }

    /// <summary>
    /// Every field has to be supplied again even when only one changes. Replace forwards all five
    /// values together, either to Set or to the entity's own Replace.
    /// </summary>
    public void ReplaceSaveGameInfo(System.DateTimeOffset newSaveStart, int newInitialBuildVersion, string newInitialAppVersion, bool newDirty, bool newDm) {
        var entity = saveGameInfoEntity;
        if (entity == null) {
            entity = SetSaveGameInfo(newSaveStart, newInitialBuildVersion, newInitialAppVersion, newDirty, newDm);
        } else {
            entity.ReplaceSaveGameInfo(newSaveStart, newInitialBuildVersion, newInitialAppVersion, newDirty, newDm);
        }
    }

    /// <summary>
    /// Destroys the holder entity. Afterwards hasSaveGameInfo is false and a fresh SetSaveGameInfo
    /// is allowed.
    /// </summary>
    public void RemoveSaveGameInfo() {
        DestroyEntity(saveGameInfoEntity);
    }
}
