/*
 * Supplies cached Entitas matchers for the view-model entity type, one for each listed component
 * index in ViewModelComponentsLookup, plus a method for combining matchers. Each property builds
 * its single-component all-of matcher on first read, labels it with the shared component name
 * table, stores it in its own static field and returns that same instance on later reads. The
 * properties share no state except the lookup table they all read. They need no call order, so any
 * property can be read first.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
/// <summary>
/// Holds only static members. Every matcher it hands out is typed for ViewModelEntity, so it
/// filters entities of that type alone.
/// </summary>
public sealed class ViewModelMatcher {
    /// <summary>
    /// Forwards straight to the Entitas factory, which merges the component indices of all given
    /// matchers. An entity then matches only if it has every component that any of them requires;
    /// for example, AllOf(View, Visible) matches entities holding both. The result is built fresh
    /// on each call and is not cached here.
    /// </summary>
    public static Entitas.IAllOfMatcher<ViewModelEntity> AllOf(params Entitas.IMatcher<ViewModelEntity>[] _matchers) { return Entitas.Matcher<ViewModelEntity>.AllOf(_matchers); }

    /// <summary>
    /// Cache for ActionableCellInfo. It stays null until the property is first read, then keeps the
    /// built matcher, since nothing in this class resets it.
    /// </summary>
    static Entitas.IMatcher<ViewModelEntity> _matcherActionableCellInfo;

    public static Entitas.IMatcher<ViewModelEntity> ActionableCellInfo {
        get {
            // Builds the matcher only on the first read; later reads go straight to the return.
            if (_matcherActionableCellInfo == null) {
                // AllOf over a single index yields a matcher that requires just that component,
                // whatever else the entity holds. The cast to the concrete Matcher type lets the
                // next line assign componentNames on it.
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.ActionableCellInfo);
                // Attaches the full name table, indexed by component index, so the matcher's text
                // form can show component names instead of bare numbers. Matching itself uses only
                // the indices.
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                // Stored only after the names are set, so a cached matcher is always labelled.
                _matcherActionableCellInfo = matcher;
            }

            // Every read after the first returns this one instance, so callers reusing it get the
            // same object each time.
            return _matcherActionableCellInfo;
        }
    }

    /// <summary>
    /// Cache for CellLevelViewLink, filled on the first read of the property below in the same way
    /// as the one above.
    /// </summary>
    static Entitas.IMatcher<ViewModelEntity> _matcherCellLevelViewLink;

    public static Entitas.IMatcher<ViewModelEntity> CellLevelViewLink {
        get {
            if (_matcherCellLevelViewLink == null) {
                // Only the lookup constant differs between properties. Passing another constant
                // here would make this matcher select a different component under this name.
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.CellLevelViewLink);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherCellLevelViewLink = matcher;
            }

            return _matcherCellLevelViewLink;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherCellStateViewLink;

    /// <summary>
    /// Matches entities carrying the CellStateViewLink component, using the
    /// ViewModelComponentsLookup index and name table like every property here.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> CellStateViewLink {
        get {
            if (_matcherCellStateViewLink == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.CellStateViewLink);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherCellStateViewLink = matcher;
            }

            return _matcherCellStateViewLink;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherClaimButtonViewLink;

    /// <summary>
    /// Single-component matcher for ClaimButtonViewLink. Combine it with others through AllOf above
    /// when an entity must hold several components.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> ClaimButtonViewLink {
        get {
            if (_matcherClaimButtonViewLink == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.ClaimButtonViewLink);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherClaimButtonViewLink = matcher;
            }

            return _matcherClaimButtonViewLink;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherGameEntityLink;

    /// <summary>
    /// Lazily built matcher for the GameEntityLink component. Its field stays null until this
    /// getter runs once.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> GameEntityLink {
        get {
            if (_matcherGameEntityLink == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.GameEntityLink);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherGameEntityLink = matcher;
            }

            return _matcherGameEntityLink;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherGameUiMode;

    /// <summary>
    /// Matcher for the GameUiMode component, built and cached on first access like the rest.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> GameUiMode {
        get {
            if (_matcherGameUiMode == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.GameUiMode);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherGameUiMode = matcher;
            }

            return _matcherGameUiMode;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherGlobalBuildInfo;

    /// <summary>
    /// Matcher for GlobalBuildInfo alone. It does not require GlobalBuildInfoRequired, which has
    /// its own index and matcher below.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> GlobalBuildInfo {
        get {
            if (_matcherGlobalBuildInfo == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.GlobalBuildInfo);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherGlobalBuildInfo = matcher;
            }

            return _matcherGlobalBuildInfo;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherGlobalBuildInfoRequired;

    /// <summary>
    /// Separate from GlobalBuildInfo: an entity holding only this component matches here but not
    /// there, and the reverse also holds.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> GlobalBuildInfoRequired {
        get {
            if (_matcherGlobalBuildInfoRequired == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.GlobalBuildInfoRequired);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherGlobalBuildInfoRequired = matcher;
            }

            return _matcherGlobalBuildInfoRequired;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherNextSettlementCost;

    /// <summary>
    /// Matcher for the NextSettlementCost component; reading it twice returns the same cached
    /// object.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> NextSettlementCost {
        get {
            if (_matcherNextSettlementCost == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.NextSettlementCost);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherNextSettlementCost = matcher;
            }

            return _matcherNextSettlementCost;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherPossibleBuildLocationInfo;

    /// <summary>
    /// Matcher for PossibleBuildLocationInfo, keyed by that component's lookup index.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> PossibleBuildLocationInfo {
        get {
            if (_matcherPossibleBuildLocationInfo == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.PossibleBuildLocationInfo);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherPossibleBuildLocationInfo = matcher;
            }

            return _matcherPossibleBuildLocationInfo;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherPrestigeGainedOnReset;

    /// <summary>
    /// Matcher for PrestigeGainedOnReset; like the others, it tests only for the component's
    /// presence, not its values.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> PrestigeGainedOnReset {
        get {
            if (_matcherPrestigeGainedOnReset == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.PrestigeGainedOnReset);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherPrestigeGainedOnReset = matcher;
            }

            return _matcherPrestigeGainedOnReset;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherResourceLinkButtonViewLink;

    /// <summary>
    /// Matcher for ResourceLinkButtonViewLink, cached in the field declared just above it.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> ResourceLinkButtonViewLink {
        get {
            if (_matcherResourceLinkButtonViewLink == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.ResourceLinkButtonViewLink);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherResourceLinkButtonViewLink = matcher;
            }

            return _matcherResourceLinkButtonViewLink;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherSelectedBuildTypeForConstruction;

    /// <summary>
    /// Matcher for SelectedBuildTypeForConstruction, built from its single lookup index.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> SelectedBuildTypeForConstruction {
        get {
            if (_matcherSelectedBuildTypeForConstruction == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.SelectedBuildTypeForConstruction);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherSelectedBuildTypeForConstruction = matcher;
            }

            return _matcherSelectedBuildTypeForConstruction;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherSelectedGridCellBuildInfo;

    /// <summary>
    /// Matcher for SelectedGridCellBuildInfo. It is independent of the Required variant below,
    /// since each uses its own index.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> SelectedGridCellBuildInfo {
        get {
            if (_matcherSelectedGridCellBuildInfo == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.SelectedGridCellBuildInfo);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherSelectedGridCellBuildInfo = matcher;
            }

            return _matcherSelectedGridCellBuildInfo;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherSelectedGridCellBuildInfoRequired;

    /// <summary>
    /// Requires only SelectedGridCellBuildInfoRequired. Use AllOf with SelectedGridCellBuildInfo to
    /// demand both components.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> SelectedGridCellBuildInfoRequired {
        get {
            if (_matcherSelectedGridCellBuildInfoRequired == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.SelectedGridCellBuildInfoRequired);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherSelectedGridCellBuildInfoRequired = matcher;
            }

            return _matcherSelectedGridCellBuildInfoRequired;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherSelectedGridCellClaimCost;

    /// <summary>
    /// Matcher for SelectedGridCellClaimCost, lazily created and then reused.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> SelectedGridCellClaimCost {
        get {
            if (_matcherSelectedGridCellClaimCost == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.SelectedGridCellClaimCost);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherSelectedGridCellClaimCost = matcher;
            }

            return _matcherSelectedGridCellClaimCost;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherSelectedGridCellDestroyInfo;

    /// <summary>
    /// Matcher for SelectedGridCellDestroyInfo; it does not imply the Required component that
    /// follows.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> SelectedGridCellDestroyInfo {
        get {
            if (_matcherSelectedGridCellDestroyInfo == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.SelectedGridCellDestroyInfo);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherSelectedGridCellDestroyInfo = matcher;
            }

            return _matcherSelectedGridCellDestroyInfo;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherSelectedGridCellDestroyInfoRequired;

    /// <summary>
    /// Matcher for SelectedGridCellDestroyInfoRequired, which has its own index separate from
    /// SelectedGridCellDestroyInfo.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> SelectedGridCellDestroyInfoRequired {
        get {
            if (_matcherSelectedGridCellDestroyInfoRequired == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.SelectedGridCellDestroyInfoRequired);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherSelectedGridCellDestroyInfoRequired = matcher;
            }

            return _matcherSelectedGridCellDestroyInfoRequired;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherSelectedGridCellResourceLinkInfo;

    /// <summary>
    /// Matcher for SelectedGridCellResourceLinkInfo, labelled with the shared name table on
    /// creation.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> SelectedGridCellResourceLinkInfo {
        get {
            if (_matcherSelectedGridCellResourceLinkInfo == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherSelectedGridCellResourceLinkInfo = matcher;
            }

            return _matcherSelectedGridCellResourceLinkInfo;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherTotalAvailableResources;

    /// <summary>
    /// Matcher for TotalAvailableResources; presence of the component is the only test.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> TotalAvailableResources {
        get {
            if (_matcherTotalAvailableResources == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.TotalAvailableResources);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherTotalAvailableResources = matcher;
            }

            return _matcherTotalAvailableResources;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherTotalAvailableStorage;

    /// <summary>
    /// Matcher for TotalAvailableStorage, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> TotalAvailableStorage {
        get {
            if (_matcherTotalAvailableStorage == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.TotalAvailableStorage);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherTotalAvailableStorage = matcher;
            }

            return _matcherTotalAvailableStorage;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherTotalProduction;

    /// <summary>
    /// Matcher for TotalProduction, built once from its lookup index.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> TotalProduction {
        get {
            if (_matcherTotalProduction == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.TotalProduction);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherTotalProduction = matcher;
            }

            return _matcherTotalProduction;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherUpgradableIconViewLink;

    /// <summary>
    /// Matcher for UpgradableIconViewLink, cached in its own static field.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> UpgradableIconViewLink {
        get {
            if (_matcherUpgradableIconViewLink == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.UpgradableIconViewLink);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherUpgradableIconViewLink = matcher;
            }

            return _matcherUpgradableIconViewLink;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherView;

    /// <summary>
    /// Matcher for the View component, following the same build-once pattern.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> View {
        get {
            if (_matcherView == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.View);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    static Entitas.IMatcher<ViewModelEntity> _matcherVisible;

    /// <summary>
    /// Matcher for the Visible component. AllOf(View, Visible) shows how it combines with View
    /// through the method at the top.
    /// </summary>
    public static Entitas.IMatcher<ViewModelEntity> Visible {
        get {
            if (_matcherVisible == null) {
                var matcher = (Entitas.Matcher<ViewModelEntity>)Entitas.Matcher<ViewModelEntity>.AllOf(ViewModelComponentsLookup.Visible);
                matcher.componentNames = ViewModelComponentsLookup.componentNames;
                _matcherVisible = matcher;
            }

            return _matcherVisible;
        }
    }
}
