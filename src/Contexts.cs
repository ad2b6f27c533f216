/*
 * Holds one instance of every Entitas context the game uses and wires them up after construction.
 * The constructor creates the eleven contexts and then, through reflection, invokes each public
 * method marked PostConstructor. These methods initialize the Entitas cache, register the string
 * entity indices for quests and quest tags, and call the context observer hook. A lazily created
 * shared instance is exposed, and Reset clears every context at once.
 */
using System;
using System.Linq;
using System.Reflection;
using Entitas;
using Entitas.CodeGenerator.Api;
using Code.Features.Quests;

public class Contexts : IContexts {

    /// <summary>
    /// Each key string names one entity index registered in InitializeEntityIndices.
    /// </summary>
    public const string ActionId = "ActionId";
    public const string QuestId = "QuestId";
    public const string QuestIdRef = "QuestIdRef";
    public const string QuestTag = "QuestTag";
    public const string StepId = "StepId";
    public const string StepIdRef = "StepIdRef";
    public const string ConditionId = "ConditionId";
    public const string ParentCondition = "ParentCondition";


    public Contexts()
    {
        appState = new AppStateContext();
        cache = new CacheContext();
        game = new GameContext();
        gameEvents = new GameEventsContext();
        gameMetaState = new GameMetaStateContext();
        input = new InputContext();
        mapEditor = new MapEditorContext();
        quest = new QuestContext();
        render = new RenderContext();
        resourceCollectors = new ResourceCollectorsContext();
        viewModel = new ViewModelContext();
        
        // GetMethods returns methods in no guaranteed order, so the PostConstructor methods must
        // not depend on running in sequence; each is invoked with no arguments.
        var postConstructors = GetType().GetMethods().Where(method => 
                Attribute.IsDefined(method, typeof(PostConstructorAttribute)));
        foreach (var method in postConstructors)
        {
            method.Invoke(this, null);
        }
    }

    [Entitas.CodeGenerator.Api.PostConstructor]
    public void InitCache() {
        Entitas.EntitasCache.ThreadInit();
    }

    /// <summary>
    /// Created on first read when unset; the setter can substitute another instance, and assigning
    /// null makes the next read build a new one.
    /// </summary>
    public static Contexts sharedInstance { get {
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        } set { _sharedInstance = value; } }

    static Contexts _sharedInstance;

    /// <summary>Context app state.</summary>
    public AppStateContext appState { get; set; }
    /// <summary>Context cache.</summary>
    public CacheContext cache { get; set; }
    /// <summary>Context game.</summary>
    public GameContext game { get; set; }
    /// <summary>Context gameEvents.</summary>
    public GameEventsContext gameEvents { get; set; }
    /// <summary>Context gameMetaState.</summary>
    public GameMetaStateContext gameMetaState { get; set; }
    /// <summary>Context input.</summary>
    public InputContext input { get; set; }
    /// <summary>Context mapEditor.</summary>
    public MapEditorContext mapEditor { get; set; }
    /// <summary>Context quest.</summary>
    public QuestContext quest { get; set; }
    /// <summary>Context render.</summary>
    public RenderContext render { get; set; }
    /// <summary>Context resourceCollectors.</summary>
    public ResourceCollectorsContext resourceCollectors { get; set; }
    /// <summary>Context viewModel.</summary>
    public ViewModelContext viewModel { get; set; }

    /// <summary>
    /// Builds a new array on every access and lists the contexts in constructor order.
    /// </summary>
    public Entitas.IContext[] allContexts { get { return new Entitas.IContext[] { appState, cache, game, gameEvents, gameMetaState, input, mapEditor, quest, render, resourceCollectors, viewModel }; } }

    public void Reset()
    {
        foreach (var context in allContexts)
            context.Reset();
    }
    [Entitas.CodeGenerator.Api.PostConstructor]
    public void InitializeEntityIndices() {
        // Primary indices map a key to a single entity (ActionId, QuestId, QuestTag in the game
        // context, StepId, ConditionId), while plain indices map a key to a set (QuestIdRef,
        // StepIdRef, ParentCondition). Each key is read from the component passed in with the
        // group change.
        quest.AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, string>(ActionId, quest.GetGroup(QuestMatcher.ActionId), (e, c) => ((Code.Features.Quests.ActionId)c).Value));
        quest.AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, string>(QuestId, quest.GetGroup(QuestMatcher.QuestId), (e, c) => ((Code.Features.Quests.QuestId)c).Value));
        quest.AddEntityIndex(new Entitas.EntityIndex<QuestEntity, string>(QuestIdRef, quest.GetGroup(QuestMatcher.QuestIdRef), (e, c) => ((Code.Features.Quests.QuestIdRef)c).Value));
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, string>(QuestTag, game.GetGroup(GameMatcher.QuestTag), (e, c) => ((Code.Features.Quests.QuestTag)c).Value));
        quest.AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, string>(StepId, quest.GetGroup(QuestMatcher.StepId), (e, c) => ((Code.Features.Quests.StepId)c).Value));
        quest.AddEntityIndex(new Entitas.EntityIndex<QuestEntity, string>(StepIdRef, quest.GetGroup(QuestMatcher.StepIdRef), (e, c) => ((Code.Features.Quests.StepIdRef)c).Value));
        quest.AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, string>(ConditionId, quest.GetGroup(QuestMatcher.ConditionId), (e, c) => ((Code.Features.Quests.ConditionId)c).Value));
        // Keyed by the parent's ConditionId field, so all child conditions of a condition can be
        // fetched by that condition's id.
        quest.AddEntityIndex(new Entitas.EntityIndex<QuestEntity, string>(ParentCondition, quest.GetGroup(QuestMatcher.ParentCondition), (e, c) => ((Code.Features.Quests.ParentCondition)c).ConditionId));
    }

    /// <summary>
    /// Hook that InitializeContexObservers calls once for each context.
    /// </summary>
    public void CreateContextObserver(Entitas.IContext context)
    {
    }
    [Entitas.CodeGenerator.Api.PostConstructor]
    public void InitializeContexObservers()
    {
        // Any exception thrown while creating observers is caught, so construction of Contexts
        // still completes.
        try
        {
            CreateContextObserver(appState);
            CreateContextObserver(cache);
            CreateContextObserver(game);
            CreateContextObserver(gameEvents);
            CreateContextObserver(gameMetaState);
            CreateContextObserver(input);
            CreateContextObserver(mapEditor);
            CreateContextObserver(quest);
            CreateContextObserver(render);
            CreateContextObserver(resourceCollectors);
            CreateContextObserver(viewModel);
        }
        catch(Exception)
        {
        }
    }
}
