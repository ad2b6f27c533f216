/*
 * Defines the component indexing and the cached matchers for the GameEvents Entitas context.
 * GameEventsComponentsLookup gives each of twenty event components a fixed integer index, with
 * parallel name and type arrays. GameEventsMatcher builds one AllOf matcher per index the first
 * time it is read, then keeps it in a static field. GameEventsAttribute tags components with the
 * context name "GameEvents". Groups and systems use these matchers to pick out entities that carry
 * a given event component. The lookup's constants decide which slot each matcher tests, and its
 * name array is attached to every matcher so the matcher can show readable component names.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

/// <summary>
/// Holds one lazily built matcher for each GameEvents component, plus a pass-through for combining
/// matchers. Every property works the same way. Its first read builds an AllOf matcher for a single
/// lookup index and stores it. Later reads return that same instance, so matchers can be compared
/// by reference and reused as group keys.
/// </summary>
public sealed class GameEventsMatcher
{
	/// <summary>
	/// Forwards to Entitas' Matcher.AllOf. An entity matches only if it satisfies every matcher
	/// passed in, so AllOf(TickEvent, Timestamp) selects entities that hold both components. The
	/// result is not cached, so each call builds a new matcher.
	/// </summary>
	public static Entitas.IAllOfMatcher<GameEventsEntity> AllOf(params Entitas.IMatcher<GameEventsEntity>[] _matchers) { return Entitas.Matcher<GameEventsEntity>.AllOf(_matchers); }
	/// <summary>
	/// Cache for the matcher of index 0. It stays null until the property below first runs and is
	/// never reset afterwards.
	/// </summary>
	static IMatcher<GameEventsEntity> _matcherApplyFastforwardResultEvent;

	public static IMatcher<GameEventsEntity> ApplyFastforwardResultEvent
	{
		get
		{
			if (_matcherApplyFastforwardResultEvent == null)
			{
				// Matcher.AllOf returns the IAllOfMatcher interface. The cast to the concrete
				// Matcher<GameEventsEntity> is needed because the componentNames field set on the
				// next line exists only on that class.
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ApplyFastforwardResultEvent);
                // Attaches the shared name array so the matcher can print names instead of bare
                // indices. For example, the TickEvent matcher tests index 16, and
                // componentNames[16] is "TickEvent". The array is shared by reference, not copied,
                // so every matcher sees the same names.
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherApplyFastforwardResultEvent = matcher;
			}

			return _matcherApplyFastforwardResultEvent;
		}
	}

	/// <summary>
	/// The matcher properties are ordered by name, not by index. BoostLevelChangedEvent comes
	/// second here, but the lookup gives it the last index, 19.
	/// </summary>
	static IMatcher<GameEventsEntity> _matcherBoostLevelChangedEvent;

	public static IMatcher<GameEventsEntity> BoostLevelChangedEvent
	{
		get
		{
			if (_matcherBoostLevelChangedEvent == null)
			{
				// Each getter reads its index from GameEventsComponentsLookup by constant name.
				// Renaming or renumbering a component therefore has to change both classes
				// together.
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.BoostLevelChangedEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherBoostLevelChangedEvent = matcher;
			}

			return _matcherBoostLevelChangedEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherBuildEvent;

	public static IMatcher<GameEventsEntity> BuildEvent
	{
		get
		{
			if (_matcherBuildEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.BuildEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherBuildEvent = matcher;
			}

			return _matcherBuildEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherClaimLandEffectEvent;

	public static IMatcher<GameEventsEntity> ClaimLandEffectEvent
	{
		get
		{
			if (_matcherClaimLandEffectEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ClaimLandEffectEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherClaimLandEffectEvent = matcher;
			}

			return _matcherClaimLandEffectEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherFastforwardResultEvent;

	public static IMatcher<GameEventsEntity> FastforwardResultEvent
	{
		get
		{
			if (_matcherFastforwardResultEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.FastforwardResultEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherFastforwardResultEvent = matcher;
			}

			return _matcherFastforwardResultEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherGameLoadedEvent;

	public static IMatcher<GameEventsEntity> GameLoadedEvent
	{
		get
		{
			if (_matcherGameLoadedEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.GameLoadedEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherGameLoadedEvent = matcher;
			}

			return _matcherGameLoadedEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherGameSavedEvent;

	public static IMatcher<GameEventsEntity> GameSavedEvent
	{
		get
		{
			if (_matcherGameSavedEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.GameSavedEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherGameSavedEvent = matcher;
			}

			return _matcherGameSavedEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherLoadCustomGameEvent;

	public static IMatcher<GameEventsEntity> LoadCustomGameEvent
	{
		get
		{
			if (_matcherLoadCustomGameEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.LoadCustomGameEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherLoadCustomGameEvent = matcher;
			}

			return _matcherLoadCustomGameEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherResetGameEvent;

	public static IMatcher<GameEventsEntity> ResetGameEvent
	{
		get
		{
			if (_matcherResetGameEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ResetGameEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherResetGameEvent = matcher;
			}

			return _matcherResetGameEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherResourceGeneratedEvent;

	public static IMatcher<GameEventsEntity> ResourceGeneratedEvent
	{
		get
		{
			if (_matcherResourceGeneratedEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ResourceGeneratedEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherResourceGeneratedEvent = matcher;
			}

			return _matcherResourceGeneratedEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherResourceSpentEvent;

	public static IMatcher<GameEventsEntity> ResourceSpentEvent
	{
		get
		{
			if (_matcherResourceSpentEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ResourceSpentEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherResourceSpentEvent = matcher;
			}

			return _matcherResourceSpentEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherResourceStorageDelta;

	public static IMatcher<GameEventsEntity> ResourceStorageDelta
	{
		get
		{
			if (_matcherResourceStorageDelta == null)
			{
				// ResourceStorageDelta and Timestamp have no Event suffix, but they are indexed
				// and matched exactly like the event components.
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ResourceStorageDelta);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherResourceStorageDelta = matcher;
			}

			return _matcherResourceStorageDelta;
		}
	}

	static IMatcher<GameEventsEntity> _matcherResourceStoredEvent;

	public static IMatcher<GameEventsEntity> ResourceStoredEvent
	{
		get
		{
			if (_matcherResourceStoredEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ResourceStoredEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherResourceStoredEvent = matcher;
			}

			return _matcherResourceStoredEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherResourceTransferEvent;

	public static IMatcher<GameEventsEntity> ResourceTransferEvent
	{
		get
		{
			if (_matcherResourceTransferEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ResourceTransferEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherResourceTransferEvent = matcher;
			}

			return _matcherResourceTransferEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherResumeFromLocalNotificationEvent;

	public static IMatcher<GameEventsEntity> ResumeFromLocalNotificationEvent
	{
		get
		{
			if (_matcherResumeFromLocalNotificationEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ResumeFromLocalNotificationEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherResumeFromLocalNotificationEvent = matcher;
			}

			return _matcherResumeFromLocalNotificationEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherShowRewardedAdRequest;

	public static IMatcher<GameEventsEntity> ShowRewardedAdRequest
	{
		get
		{
			if (_matcherShowRewardedAdRequest == null)
			{
				// Same pattern for index 15. The matcher selects entities holding the
				// ShowRewardedAdRequest component and nothing else.
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.ShowRewardedAdRequest);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherShowRewardedAdRequest = matcher;
			}

			return _matcherShowRewardedAdRequest;
		}
	}

	static IMatcher<GameEventsEntity> _matcherTickEvent;

	public static IMatcher<GameEventsEntity> TickEvent
	{
		get
		{
			if (_matcherTickEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.TickEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherTickEvent = matcher;
			}

			return _matcherTickEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherTimeLeapEvent;

	public static IMatcher<GameEventsEntity> TimeLeapEvent
	{
		get
		{
			if (_matcherTimeLeapEvent == null)
			{
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.TimeLeapEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherTimeLeapEvent = matcher;
			}

			return _matcherTimeLeapEvent;
		}
	}

	static IMatcher<GameEventsEntity> _matcherTimestamp;

	public static IMatcher<GameEventsEntity> Timestamp
	{
		get
		{
			if (_matcherTimestamp == null)
			{
				// Index 18. Its name and type sit at position 18 in the two lookup arrays.
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.Timestamp);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherTimestamp = matcher;
			}

			return _matcherTimestamp;
		}
	}

	static IMatcher<GameEventsEntity> _matcherWipeGameEvent;

	public static IMatcher<GameEventsEntity> WipeGameEvent
	{
		get
		{
			if (_matcherWipeGameEvent == null)
			{
				// WipeGameEvent has index 7, between LoadCustomGameEvent and ResetGameEvent. That
				// follows the order of the type list, where it sits with the LoadSave components,
				// not the order of names.
				var matcher = (Matcher<GameEventsEntity>)Matcher<GameEventsEntity>.AllOf(GameEventsComponentsLookup.WipeGameEvent);
                matcher.componentNames = GameEventsComponentsLookup.componentNames;
				_matcherWipeGameEvent = matcher;
			}

			return _matcherWipeGameEvent;
		}
	}
}
/// <summary>
/// Context attribute whose base constructor receives the name "GameEvents". The Entitas code
/// generator uses that name to assign tagged components to this context, which is the source of the
/// GameEvents prefix on the entity, matcher and lookup types here.
/// </summary>
public sealed class GameEventsAttribute : ContextAttribute {
    public GameEventsAttribute() : base("GameEvents") { }
}
/// <summary>
/// Maps each GameEvents component to the integer slot an entity stores it in. The constants,
/// componentNames and componentTypes are parallel. Entry i of each array describes the component
/// whose constant equals i, so inserting or reordering one entry means shifting the others in the
/// same way.
/// </summary>
public static class GameEventsComponentsLookup {

    /// <summary>
    /// The indices run from 0 to 19 with no gaps or repeats. Each one is both an array position
    /// below and the value a matcher tests.
    /// </summary>
    public const int ApplyFastforwardResultEvent = 0;
    public const int BuildEvent = 1;
    public const int ClaimLandEffectEvent = 2;
    public const int FastforwardResultEvent = 3;
    public const int GameLoadedEvent = 4;
    public const int GameSavedEvent = 5;
    public const int LoadCustomGameEvent = 6;
    public const int WipeGameEvent = 7;
    public const int ResetGameEvent = 8;
    public const int ResourceGeneratedEvent = 9;
    public const int ResourceSpentEvent = 10;
    public const int ResourceStorageDelta = 11;
    public const int ResourceStoredEvent = 12;
    public const int ResourceTransferEvent = 13;
    public const int ResumeFromLocalNotificationEvent = 14;
    public const int ShowRewardedAdRequest = 15;
    public const int TickEvent = 16;
    public const int TimeLeapEvent = 17;
    public const int Timestamp = 18;
    /// <summary>
    /// This is the only component whose type lives under Code.Systems.Input. It is last in all
    /// three sequences, at index 19.
    /// </summary>
    public const int BoostLevelChangedEvent = 19;

    /// <summary>
    /// Equals the length of both arrays, 20. It is the number of component slots a GameEvents
    /// entity has, so it must grow whenever a component is added.
    /// </summary>
    public const int TotalComponents = 20;

    /// <summary>
    /// Names indexed by component constant. Matchers print from this array, so a name at the wrong
    /// position makes a matcher display a different component than the one it tests.
    /// </summary>
    public static readonly string[] componentNames = {
        "ApplyFastforwardResultEvent",
        "BuildEvent",
        "ClaimLandEffectEvent",
        "FastforwardResultEvent",
        "GameLoadedEvent",
        "GameSavedEvent",
        "LoadCustomGameEvent",
        "WipeGameEvent",
        "ResetGameEvent",
        "ResourceGeneratedEvent",
        "ResourceSpentEvent",
        "ResourceStorageDelta",
        "ResourceStoredEvent",
        "ResourceTransferEvent",
        "ResumeFromLocalNotificationEvent",
        "ShowRewardedAdRequest",
        "TickEvent",
        "TimeLeapEvent",
        "Timestamp",
        "BoostLevelChangedEvent"
    };

    /// <summary>
    /// Component types in the same index order as the names. Position 2 is the ClaimLandEffect
    /// type, and positions 4 to 7 are the LoadSave types. Pairing names with types by position only
    /// works if both arrays keep the constants' order.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.ApplyFastforwardResultEvent),
        typeof(Code.Features.BuildEvent),
        typeof(Code.Features.ClaimLandEffect.ClaimLandEffectEvent),
        typeof(Code.Features.FastforwardResultEvent),
        typeof(Code.Features.LoadSave.GameLoadedEvent),
        typeof(Code.Features.LoadSave.GameSavedEvent),
        typeof(Code.Features.LoadSave.LoadCustomGameEvent),
        typeof(Code.Features.LoadSave.WipeGameEvent),
        typeof(Code.Features.ResetGameEvent),
        typeof(Code.Features.ResourceGeneratedEvent),
        typeof(Code.Features.ResourceSpentEvent),
        typeof(Code.Features.ResourceStorageDelta),
        typeof(Code.Features.ResourceStoredEvent),
        typeof(Code.Features.ResourceTransferEvent),
        typeof(Code.Features.ResumeFromLocalNotificationEvent),
        typeof(Code.Features.ShowRewardedAdRequest),
        typeof(Code.Features.TickEvent),
        typeof(Code.Features.TimeLeapEvent),
        typeof(Code.Features.Timestamp),
        typeof(Code.Systems.Input.BoostLevelChangedEvent)
    };
}
