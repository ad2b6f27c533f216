/*
 * Each method fetches a named index from its context, casts it to the index type it expects and
 * queries it with a string key. Two shapes occur: primary indices keyed by an ID, which hold at
 * most one entity per key, and reference indices (QuestIdRef, StepIdRef, ParentCondition), which
 * group many entities under one key.
 */
using System.Collections.Generic;

/// <summary>
/// Lookups through the entity indices that Contexts.InitializeEntityIndices registers, one per
/// index name. A primary lookup returns null for an unknown key; a non-primary one returns the
/// live, never null set of entities for the key.
/// </summary>
public static class ContextsEntityIndices {

    public static QuestEntity GetEntityWithActionId(this QuestContext _context, string _value) {
        // The cast requires that the index registered under this name is a string-keyed primary
        // index; any other index type there makes it throw InvalidCastException.
        return ((Entitas.PrimaryEntityIndex<QuestEntity, string>)_context.GetEntityIndex(Contexts.ActionId)).GetEntity(_value);
    }

    public static QuestEntity GetEntityWithQuestId(this QuestContext _context, string _value) {
        return ((Entitas.PrimaryEntityIndex<QuestEntity, string>)_context.GetEntityIndex(Contexts.QuestId)).GetEntity(_value);
    }

    public static HashSet<QuestEntity> GetEntitiesWithQuestIdRef(this QuestContext _context, string _value) {
        return ((Entitas.EntityIndex<QuestEntity, string>)_context.GetEntityIndex(Contexts.QuestIdRef)).GetEntities(_value);
    }

    /// <summary>
    /// Unlike the other lookups, this one queries GameContext, so a quest tag resolves to a game
    /// entity, not a quest entity.
    /// </summary>
    public static GameEntity GetEntityWithQuestTag(this GameContext _context, string _value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, string>)_context.GetEntityIndex(Contexts.QuestTag)).GetEntity(_value);
    }

    public static QuestEntity GetEntityWithStepId(this QuestContext _context, string _value) {
        return ((Entitas.PrimaryEntityIndex<QuestEntity, string>)_context.GetEntityIndex(Contexts.StepId)).GetEntity(_value);
    }

    public static HashSet<QuestEntity> GetEntitiesWithStepIdRef(this QuestContext _context, string _value) {
        return ((Entitas.EntityIndex<QuestEntity, string>)_context.GetEntityIndex(Contexts.StepIdRef)).GetEntities(_value);
    }

    public static QuestEntity GetEntityWithConditionId(this QuestContext _context, string _value) {
        return ((Entitas.PrimaryEntityIndex<QuestEntity, string>)_context.GetEntityIndex(Contexts.ConditionId)).GetEntity(_value);
    }

    public static HashSet<QuestEntity> GetEntitiesWithParentCondition(this QuestContext _context, string _value) {
        return ((Entitas.EntityIndex<QuestEntity, string>)_context.GetEntityIndex(Contexts.ParentCondition)).GetEntities(_value);
    }
}
