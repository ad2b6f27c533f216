/// <summary>
/// Wraps the GameEvents context so that each event component is held by at most one entity. Each
/// component gets its own accessors. Each accessor finds that entity through the component's group
/// and GetSingleEntity. ApplyFastforwardResultEvent is a flag: setting the bool creates or destroys
/// its entity. The data events follow a Set/Replace/Remove pattern: Set refuses a second entity,
/// Replace updates in place or creates one, and Remove destroys the entity.
/// </summary>
public sealed class GameEventsContext : Entitas.Context<GameEventsEntity>
{
    /// <summary>
    /// Passes a component count of 20 and a starting creation index of 0. The ContextInfo carries
    /// the context name and the GameEvents lookup arrays of names and types.
    /// </summary>
    public GameEventsContext() : base(
        20,
        0,
        new Entitas.ContextInfo("GameEvents", GameEventsComponentsLookup.componentNames, GameEventsComponentsLookup.componentTypes)
    )
    {
    }

    // ApplyFastforwardResultEvent
    public GameEventsEntity applyFastforwardResultEventEntity { get { return GetGroup(GameEventsMatcher.ApplyFastforwardResultEvent).GetSingleEntity(); }  }
    
    /// <summary>
    /// The flag reads true exactly when an entity carrying this component exists.
    /// </summary>
    public bool isApplyFastforwardResultEvent {
        get { return applyFastforwardResultEventEntity != null; }
        set {
            var entity = applyFastforwardResultEventEntity;
            // The setter acts only when the requested value differs from the current state.
            // Setting true twice never creates a second entity. Setting false destroys the whole
            // entity, not just the flag.
            if (value != (entity != null)) {
                if(value) {
                    CreateEntity().isApplyFastforwardResultEvent = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }



    // FastforwardResultEvent
    public GameEventsEntity fastforwardResultEventEntity { get { return GetGroup(GameEventsMatcher.FastforwardResultEvent).GetSingleEntity(); }  }
    
    /// <summary>
    /// If no entity exists, this dereferences null and throws, so check hasFastforwardResultEvent
    /// first.
    /// </summary>
    public Code.Features.FastforwardResultEvent fastforwardResultEvent { get { return fastforwardResultEventEntity.fastforwardResultEvent; } }
    public bool hasFastforwardResultEvent { get { return fastforwardResultEventEntity != null; } }

    public GameEventsEntity SetFastforwardResultEvent(System.Collections.Generic.List<double> newResourcesGained, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<double>> newResourcesProducedPerCell, float newTimespanSeconds, bool newIsDoubleActive) {
        if (hasFastforwardResultEvent) {
            // Throwing here keeps the one-entity rule; a second entity would make the
            // single-entity lookup ambiguous.
            throw new Entitas.EntitasException("Could not set FastforwardResultEvent!\n" + this + " already has an entity with Code.Features.FastforwardResultEvent!",
                "You should check if the context already has a fastforwardResultEventEntity before setting it or use context.ReplaceFastforwardResultEvent().");
        }
        var entity = CreateEntity();
        entity.AddFastforwardResultEvent(newResourcesGained, newResourcesProducedPerCell, newTimespanSeconds, newIsDoubleActive);
        return entity;
    }

    /// <summary>
    /// Acts as an upsert. With no entity it goes through Set, which cannot throw at that point;
    /// otherwise it replaces the component's values on the existing entity.
    /// </summary>
    public void ReplaceFastforwardResultEvent(System.Collections.Generic.List<double> newResourcesGained, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<double>> newResourcesProducedPerCell, float newTimespanSeconds, bool newIsDoubleActive) {
        var entity = fastforwardResultEventEntity;
        if (entity == null) {
            entity = SetFastforwardResultEvent(newResourcesGained, newResourcesProducedPerCell, newTimespanSeconds, newIsDoubleActive);
        } else {
            entity.ReplaceFastforwardResultEvent(newResourcesGained, newResourcesProducedPerCell, newTimespanSeconds, newIsDoubleActive);
        }
    }

    public void RemoveFastforwardResultEvent() {
        // This destroys the entity itself, so any other components added to it are removed as
        // well.
        DestroyEntity(fastforwardResultEventEntity);
    }



    // ResumeFromLocalNotificationEvent
    public GameEventsEntity resumeFromLocalNotificationEventEntity { get { return GetGroup(GameEventsMatcher.ResumeFromLocalNotificationEvent).GetSingleEntity(); }  }
    
    /// <summary>
    /// As with the fast-forward result, this throws on null unless
    /// hasResumeFromLocalNotificationEvent is true.
    /// </summary>
    public Code.Features.ResumeFromLocalNotificationEvent resumeFromLocalNotificationEvent { get { return resumeFromLocalNotificationEventEntity.resumeFromLocalNotificationEvent; } }
    public bool hasResumeFromLocalNotificationEvent { get { return resumeFromLocalNotificationEventEntity != null; } }

    public GameEventsEntity SetResumeFromLocalNotificationEvent(string newNotificationName) {
        if (hasResumeFromLocalNotificationEvent) {
            throw new Entitas.EntitasException("Could not set ResumeFromLocalNotificationEvent!\n" + this + " already has an entity with Code.Features.ResumeFromLocalNotificationEvent!",
                "You should check if the context already has a resumeFromLocalNotificationEventEntity before setting it or use context.ReplaceResumeFromLocalNotificationEvent().");
        }
        var entity = CreateEntity();
        entity.AddResumeFromLocalNotificationEvent(newNotificationName);
        return entity;
    }

    /// <summary>
    /// Follows the same create-or-replace path as ReplaceFastforwardResultEvent, but with a single
    /// notification name argument.
    /// </summary>
    public void ReplaceResumeFromLocalNotificationEvent(string newNotificationName) {
        var entity = resumeFromLocalNotificationEventEntity;
        if (entity == null) {
            entity = SetResumeFromLocalNotificationEvent(newNotificationName);
        } else {
            entity.ReplaceResumeFromLocalNotificationEvent(newNotificationName);
        }
    }

    public void RemoveResumeFromLocalNotificationEvent() {
        DestroyEntity(resumeFromLocalNotificationEventEntity);
    }
}
