/*
 * Rebuilds all quest entities each time the app-state flag GameIsSettingUp is removed. First it
 * destroys every existing quest entity. It may then stop early with a wipe-game event for saves
 * that completed INTRO_FTUE but not BUILD_FOODSTORE and lack quest version 1. Otherwise it builds
 * the numbered tutorial quests, the reset quest and the guide quests with a fluent step builder,
 * skipping any whose name is already in the persisted completed set, and pins named quest tags
 * onto grid cells. Last, ActivateSteps re-marks as listening the steps recorded in the persisted
 * active-step state, which only works once the quests exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Code.Features.Quests {
  [UsedImplicitly]
  public class CreateQuestsSystem : ReactiveSystem<AppStateEntity> {
    /// <summary>
    /// These strings are the keys stored in questCompletedState and checked by CheckIsComplete, so
    /// the stored value matters, not the constant's name. For example, QUEST_NAME_8 stores
    /// "8_CLAIM_FOREST_SHRINE_HINT". Changing a value makes existing saves treat that quest as not
    /// yet done.
    /// </summary>
    const string QUEST_NAME_1_1STLAND_FOODGATHERER = "1_1STLAND_AND_FOODGATHERER";
    const string QUEST_NAME_2_2NDLAND_CLAIM = "2_2NDLAND_CLAIM";
    const string QUEST_NAME_3_2NDLAND_FOODGATHERER = "3_2NDLAND_FOODGATHERER";
    const string QUEST_NAME_4_FOODSTORE_SHRINE = "4_FOODSTORE_SHRINE";
    const string QUEST_NAME_5_BUILD_FOODSTORE = "5_BUILD_FOODSTORE";
    const string QUEST_NAME_6_UPGRADE_FOODSTORE = "6_UPGRADE_FOODSTORE";
    const string QUEST_NAME_7_CLAIM_NEXT_LAND = "7_CLAIM_NEXT_LAND";
    const string QUEST_NAME_8_GET_WOOD_SHRINE_INSTRUCTIONS = "8_CLAIM_FOREST_SHRINE_HINT";
    const string QUEST_NAME_EXPLAIN_WOODCUTTER = "EXPLAIN_WOODCUTTER";
    /// <summary>
    /// INTRO_FTUE and BUILD_FOODSTORE are read in Execute and CreateQuests to decide whether a save
    /// is wiped, whether the numbered quests are built, or whether they are all marked complete.
    /// </summary>
    const string OLDQUEST_NAME_INTRO = "INTRO_FTUE";
    const string OLDQUEST_NAME_TWO = "2ND_LAND";
    const string OLDQUEST_NAME_THREE = "3RD_LAND";
    const string OLDQUEST_NAME_FOUR = "4TH_LAND";
    const string OLDQUEST_NAME_FIVE = "GET_FOODSTORE_SHRINE";
    const string OLDQUEST_NAME_SIX = "BUILD_FOODSTORE";
    /// <summary>
    /// This quest is created in CreateQuests on both branches, whatever the state of the OLDQUEST
    /// names.
    /// </summary>
    const string QUEST_NAME_INTRODUCE_RESET = "INTRODUCE_RESET";
    /// <summary>
    /// Tag values placed on grid entities through QuestTag. Step conditions and actions name tiles
    /// by these tags rather than by coordinates, so each tag must sit on exactly one cell before
    /// its quest step runs.
    /// </summary>
    const string TILE_NAME_FIRST = "FIRST";
    const string TILE_NAME_SECOND = "2ND";
    const string TILE_NAME_HUNTER_SHRINE = "HUNTER_SHRINE";
    const string TILE_NAME_FIRST_FOODSTORE = "FIRST_FOODSTORE";
    const string TILE_NAME_FOODSTORE_SHRINE = "FOODSTORE_SHRINE";
    const string TILE_NAME_FOREST_SHRINE = "FOREST_SHRINE";
    const string TILE_NAME_BEFORE_FOREST_SHRINE = "BEFORE_FOREST_SHRINE";
    const string TILE_NAME_STOCKPILE_SHRINE = "STOCKPILE_SHRINE";

    /// <summary>
    /// Holds every context. The base constructor only receives appState, but Execute also touches
    /// the quest, game, gameMetaState and gameEvents contexts.
    /// </summary>
    readonly Contexts contexts;

    /// <summary>
    /// Only the appState context is passed to the reactive base, so only appState entities can
    /// trigger this system.
    /// </summary>
    public CreateQuestsSystem(Contexts _contexts) : base(_contexts.appState) {
      contexts = _contexts;
    }

    protected override Collector<AppStateEntity>
        GetTrigger(IContext<AppStateEntity> context) {
      // Collects on the Removed event of GameIsSettingUp, so Execute runs after setup finishes
      // rather than when it starts.
      return context.CreateCollector(AppStateMatcher.GameIsSettingUp,
                                     GroupEvent.Removed);
    }

    /// <summary>
    /// Accepts every collected entity. The entity list itself is never read; a non-empty collection
    /// is the only signal needed.
    /// </summary>
    protected override bool Filter(AppStateEntity entity) => true;

    /// <summary>
    /// Runs a full rebuild rather than an incremental update. Completion and active-step data live
    /// in gameMetaState, so quest entities can be recreated from scratch each time.
    /// </summary>
    protected override void Execute(List<AppStateEntity> _entities) {
      // Destroys every quest entity first, so the Create* methods below never find quests or steps
      // left from an earlier run. Without this, CreateQuest could add a second entity under the
      // same quest id.
      var ctx = contexts.quest;
      foreach (var entity in ctx.GetEntities())
        ctx.DestroyEntity(entity);

      // Applies only to saves that completed INTRO_FTUE but not BUILD_FOODSTORE. Saves that never
      // finished INTRO_FTUE, or that finished both, skip this gate entirely.
      if (CheckIsComplete(OLDQUEST_NAME_INTRO)
          && !CheckIsComplete(OLDQUEST_NAME_SIX)) {
        // Trace: a save with INTRO_FTUE done, BUILD_FOODSTORE not done and no questVersion gets
        // wiped. The same save stamped with questVersion 1 passes on and keeps its progress. A
        // version of 0 also wipes.
        if (!contexts.gameMetaState.hasQuestVersion
            || contexts.gameMetaState.questVersion.Value < 1) {
          // Emits the wipe event tagged "QuestUpdate" and returns at once. The version is not
          // stamped, quests are not created and no steps are activated on this run.
          contexts.gameEvents.CreateEntity().AddWipeGameEvent("QuestUpdate");
          return;
        }
      }

      // Stamps version 1 on every save that reaches this point, so later runs of this save skip
      // the wipe branch above even though the OLDQUEST conditions still match.
      contexts.gameMetaState.ReplaceQuestVersion(1);

      // Creation must come before ActivateSteps, which looks steps up by id and would otherwise
      // find none.
      CreateQuests(ctx);
      ActivateSteps(ctx);
    }

    /// <summary>
    /// Restores which steps are listening from the persisted list of active step ids. Steps that
    /// were not recreated, because their quest is already complete, are silently skipped.
    /// </summary>
    void ActivateSteps(QuestContext _ctx) {
      // A save without active-step state keeps whatever listening flags CreateStep gave each step.
      if (!contexts.gameMetaState.hasQuestActiveStepState) return;
      var stepsToCheck
          = contexts.gameMetaState.questActiveStepState.ActiveSteps;
      // Tracks the quests whose steps have already been reset, so the reset happens once per quest
      // rather than once per active step.
      var questIdsAlreadyChecked = new HashSet<string>();
      // Iterates a copied list, so changes to ActiveSteps during the loop cannot break the
      // enumeration.
      foreach (var stepId in stepsToCheck.ToList()) {
        var step = _ctx.GetEntityWithStepId(stepId);

        // An id whose step no longer exists is expected, for example a step of a quest now in the
        // completed set, and is skipped without logging.
        if (step == null) {
          continue;
        }

        // Trace: if steps A and B of quest Q are both active, A clears every step of Q and sets A
        // listening. B then skips this block and is also set listening, so both end up listening.
        if (!questIdsAlreadyChecked.Contains(step.questIdRef.Value)) {
          var quest = _ctx.GetEntityWithQuestId(step.questIdRef.Value);

          // A step whose quest id has no quest entity is logged and skipped. The quest is not
          // added to the checked set, so a later step of the same quest logs again.
          if (quest == null) {
            Debug.LogError("Active step but no quest: " + stepId);
            continue;
          }

          questIdsAlreadyChecked.Add(step.questIdRef.Value);

          // Turns off listening on every step of this quest, including ones CreateStep made
          // listening, so only the persisted active steps listen after the restore.
          foreach (var step2 in _ctx.GetEntitiesWithQuestIdRef(
                       step.questIdRef.Value).Where(_entity => _entity.hasStepId))
            step2.isListening = false;
        }

        // Set after the quest-wide reset, so this step's flag is not cleared by it.
        step.isListening = true;
      }
    }

    /// <summary>
    /// Chooses between building the numbered tutorial quests and marking them all complete, then
    /// always builds the reset and guide quests and places the fixed quest tags.
    /// </summary>
    private void CreateQuests(QuestContext _ctx) {
      // When BUILD_FOODSTORE is not complete, each numbered quest is built, and each one checks
      // its own completion, so finished ones are skipped individually.
      if (!CheckIsComplete(OLDQUEST_NAME_SIX)) {
        CreateQuest1(_ctx);
        CreateQuest2(_ctx);
        CreateQuest3_2ndFoodGatherer(_ctx);
        CreateQuest4_FoodStoreShrine(_ctx);
        CreateQuest5_BuildFoodStore(_ctx);
        CreateQuest6_UpgradeFoodStore(_ctx);
        CreateQuest7_ClaimNextLand(_ctx);
        CreateQuest8_WoodShrine(_ctx);
        CreateQuestExplainWoodcutter(_ctx);
      } else {
        // When BUILD_FOODSTORE is complete, every numbered quest name goes into the completed set.
        // CheckIsComplete then reports them done, and guide quests chained to QUEST_NAME_8 are not
        // held back by a tutorial this save never ran.
        QuestCompletedState completedQuestsState
            = contexts.gameMetaState.questCompletedState;
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_1_1STLAND_FOODGATHERER);
        completedQuestsState.MarkQuestComplete(QUEST_NAME_2_2NDLAND_CLAIM);
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_3_2NDLAND_FOODGATHERER);
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_4_FOODSTORE_SHRINE);
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_5_BUILD_FOODSTORE);
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_6_UPGRADE_FOODSTORE);
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_7_CLAIM_NEXT_LAND);
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_8_GET_WOOD_SHRINE_INSTRUCTIONS);
        completedQuestsState.MarkQuestComplete(
            QUEST_NAME_EXPLAIN_WOODCUTTER);
      }

      // Built on both branches, so the reset introduction does not depend on which tutorial path
      // the save took.
      CreateQuestIntroduceReset(_ctx);

      // Guide quests are built after the tutorial quests so the QUEST_NAME_8 name they refer to is
      // either created or marked complete by now.
      CreateGuideQuests(_ctx);

      // These tags are placed after the quests are built, so quest creation must not need a tag's
      // cell at build time. Re-running SetQuestTag is cheap when a tag is already on the right
      // cell.
      SetQuestTag(new GridPoint2(-1, 3), TILE_NAME_BEFORE_FOREST_SHRINE);
      SetQuestTag(new GridPoint2(0, 2),  TILE_NAME_HUNTER_SHRINE);

      SetQuestTag(new GridPoint2(-1, 4), TILE_NAME_FOREST_SHRINE);
      // FIRST_FOODSTORE is also written directly by CreateQuest5 and CreateQuest6 at the same
      // cell, (-2, 3).
      SetQuestTag(new GridPoint2(-2, 3), TILE_NAME_FIRST_FOODSTORE);
      SetQuestTag(new GridPoint2(-2, 2), TILE_NAME_FOODSTORE_SHRINE);

      // Finds the claim-land-effect entity whose UnlocksBuilding list includes Stockpile, wherever
      // the map placed it. LINQ First throws InvalidOperationException if there is no match, so
      // the map must contain such a tile before this runs.
      var bla = contexts
                .game.GetGroup(GameMatcher.ClaimLandEffect)
                .GetEntities()
                .First(_entity => _entity.claimLandEffect.UnlocksBuilding != null
                                  && _entity.claimLandEffect.UnlocksBuilding.Contains(
                                         BuildingType.Stockpile));
      // The stockpile shrine cell comes from the map data rather than a fixed coordinate like the
      // tags above.
      var point = bla.GetCellPosition();
      SetQuestTag(point, TILE_NAME_STOCKPILE_SHRINE);
    }

    /// <summary>
    /// Moves a unique tag to the grid entity at the given point, so at most one cell holds it after
    /// the call.
    /// </summary>
    private void SetQuestTag(GridPoint2 _point, string _tag) {
      // The lookup by tag returns a single entity, which the steps below rely on to keep the tag
      // unique.
      var oldEntity = contexts.game.GetEntityWithQuestTag(_tag);

      // Returns early when the tag already sits on the requested cell, avoiding a
      // remove-then-replace cycle on the same entity.
      if (oldEntity != null && oldEntity.GetCellPosition() == _point) return;

      // Strips the tag from its previous cell before placing it elsewhere, so two cells never
      // carry the same tag.
      if (oldEntity != null)
        oldEntity.RemoveQuestTag();

      // ReplaceQuestTag overwrites any other tag this cell already had, so a cell can hold only
      // one quest tag at a time.
      contexts.game.GetGridEntity(_point).ReplaceQuestTag(_tag);
    }

    /// <summary>
    /// Builds the first tutorial quest and a separate HELP quest. Each has its own completion key,
    /// so finishing one does not skip the other.
    /// </summary>
    void CreateQuest1(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_1_1STLAND_FOODGATHERER)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_1_1STLAND_FOODGATHERER);
        // A linear chain of steps joined by CreateNext. Step ids are strings like "2.5" or "5.1.1"
        // and are what ActivateSteps matches against the persisted active list, so renaming an id
        // loses a saved position. Saving is suppressed at the start and allowed again at the final
        // step "11" under the same quest name; these two calls must stay paired. The food
        // thresholds are lists copied from the BalanceTools results when the quest is built.
        var instruction =
            quest.CreateStep("-1", true)
                 ._ActionPopupMessage(
                     "<b><size=+1>Welcome, Your Majesty</b></size>!\n\nWe are going to build a kingdom.",
                     2f)
                 .CreateNext("0")
                 .______________________________________________________()
                 ._ActionSupressSaveGame(QUEST_NAME_1_1STLAND_FOODGATHERER)
                 ._ComboTapHex(TILE_NAME_FIRST, false, "Tap this land tile...")
                 .CreateNext("1")
                 .______________________________________________________()
                 ._ComboTapButton(
                     "BTN_CLAIMLAND",
                     "Press the <style=\"tutorial_emph\">CLAIM</style> button to make it yours...")
                 ._ActionHighlightUi("BTN_TAPRESOURCE", true)
                 ._ExitCondsBegin()
                 .___TileHasBuilding(TILE_NAME_FIRST, BuildingType.Settlement)
                 ._ExitCondsEnd()
                 .CreateNext("2.5")
                 .______________________________________________________()
                 ._ActionShowMessage("Gather some food (<sprite name=\"food\">)...",
                                     false,
                                     0f)
                 ._ExitCondsBegin()
                 .___ResourceAmountReached(
                     new List<double>(
                         BalanceTools.BuildCost(BuildingType.Foodgatherer,
                                                1,
                                                1,
                                                contexts)))
                 ._ExitCondsEnd()
                 .CreateNext("3")
                 .______________________________________________________()
                 ._ComboTapButton(BuildingType.Foodgatherer.ToString(),
                                  "Automate food production...")
                 ._ExitCondsBegin()
                 .___TileHasBuilding(TILE_NAME_FIRST, BuildingType.Foodgatherer)
                 ._ExitCondsEnd()
                 .CreateNext("5")
                 .______________________________________________________()
                 ._ActionHighlightUi("BTN_SPEEDUP", true)
                 ._ActionShowMessage(
                     "<style=\"tutorial_emph\">Speed up</style> <sprite name=\"food\"> production until storage is full...",
                     false,
                     0f)
                 ._ExitCondsBegin()
                 .___BuildingStorageFull(TILE_NAME_FIRST)
                 ._ExitCondsEnd()
                 .CreateNext("5.1")
                 .______________________________________________________()
                 ._ComboTapButton(
                     "BTN_COLLECT",
                     "<style=\"tutorial_emph\">COLLECT</style> the <sprite name=\"food\">...")
                 .CreateNext("5.1.1")
                 .______________________________________________________()
                 ._ActionHighlightUi("BTN_SPEEDUP", true)
                 ._ActionShowMessage(
                     "Again, tap the circle until storage is full...",
                     false,
                     0f)
                 ._ExitCondsBegin()
                 .___BuildingStorageFull(TILE_NAME_FIRST)
                 ._ExitCondsEnd()
                 .CreateNext("5.1.2")
                 .______________________________________________________()
                 ._ComboTapButton("BTN_COLLECT",
                                  "<b>COLLECT</b> the <sprite name=\"food\">...")
                 .CreateNext("5.2")
                 .______________________________________________________()
                 ._ActionHighlightUi("PRODUCTIONINTERFACE", true)
                 ._ActionShowMessage(
                     "Keep going until we have\nenough <sprite name=\"food\"> for the upgrade...",
                     false,
                     0f)
                 ._ExitCondsBegin()
                 .___ResourceAmountReached(
                     new List<double>(
                         BalanceTools.BuildCost(BuildingType.Foodgatherer,
                                                2,
                                                1,
                                                contexts)))
                 ._ExitCondsEnd()
                 .CreateNext("6")
                 .______________________________________________________()
                 ._ComboTapButton(
                     "BTN_UPGRADE",
                     "<style=\"tutorial_emph\">UPGRADE</style> the building\nto <style=\"tutorial_emph\">increase <sprite name=\"food\"> production speed</style>...")
                 .CreateNext("6.2")
                 .______________________________________________________()
                 ._ActionPopupMessage(
                     "Upgrading a building <style=\"tutorial_emph\">increases production</style>\nand how much you get when you tap.",
                     0f)
                 .CreateNext("6.3")
                 .______________________________________________________()
                 ._ActionPopupMessage(
                     "Now keep tapping and upgrading\n<style=\"tutorial_emph\">until the building is level 10</style>.\n\nThis will activate the level 10\n2x SPEED boost.",
                     0f)
                 .CreateNext("7")
                 .______________________________________________________();

        // Only the FIRST tile stays accepted for cell input during the level 10 step that follows.
        var restrictedCells = new List<string>();
        restrictedCells.Add(TILE_NAME_FIRST);

        // Continues the same chain from step "7". It runs to level 10 on FIRST, the boost popup,
        // the bar explanation, and then UI mode Upgrade before completion. The highlight is turned
        // off and saving is allowed again just before the quest completes.
        instruction._ActionRestrictCellInput(restrictedCells)
                   ._ActionShowMessage(
                       "Keep upgrading until building is Level 10.\nTap the circle to speed things up!",
                       false,
                       0f)
                   ._ExitCondsBegin()
                   .___TileHasLevel(TILE_NAME_FIRST, 10)
                   ._ExitCondsEnd()
                   .CreateNext("8")
                   .______________________________________________________()
                   ._ActionPopupMessage(
                       "<b>GREAT JOB!</b>\n\nYou completed the level 10 boost tier unlocking\n<style=\"tutorial_emph\">a 2x speed bonus and bigger storage!</style>\n\nNext boost tier is at <b>level 25</b>.",
                       2f)
                   .CreateNext("9")
                   .______________________________________________________()
                   ._ActionSetUiMode(GameUiMode.Mode.Normal)
                   ._ActionHighlightUi("NEXT_SETTLEMENT_COST_BAR", false)
                   ._ActionPopupMessage(
                       "The bar above shows how much <sprite name=\"food\"> you need\nto <style=\"tutorial_emph\">claim the next land tile</style>.",
                       0f)
                   .CreateNext("10")
                   .______________________________________________________()
                   ._ActionPopupMessage(
                       "Keep <style=\"tutorial_emph\">collecting</style> and <style=\"tutorial_emph\">upgrading</style>\nuntil it is full.",
                       0f)
                   .CreateNext("11")
                   .______________________________________________________()
                   ._ActionSetUiMode(GameUiMode.Mode.Upgrade)
                   ._ActionShowMessage(
                       "SPEEDUP, COLLECT and UPGRADE\nto fill up the <sprite name=\"food\"> bar...",
                       false,
                       0f)
                   ._ActionHighlightOff()
                   ._ActionAllowSaveGame(QUEST_NAME_1_1STLAND_FOODGATHERER)
                   ._ActionQuestComplete();

        // Tags (-1, 0) directly, and only while this quest is incomplete. Once the quest is done
        // the FIRST tag is not written here, although the HELP quest and CreateQuest2 still refer
        // to it.
        contexts.game.GetGridEntity(new GridPoint2(-1, 0))
                .ReplaceQuestTag(TILE_NAME_FIRST);
      }

      // The HELP quest's key is the quest-1 name with "HELP" appended, so it has its own entry in
      // the completed set.
      if (!CheckIsComplete(QUEST_NAME_1_1STLAND_FOODGATHERER + "HELP")) {
        var quest = _ctx.CreateQuest(
            QUEST_NAME_1_1STLAND_FOODGATHERER + "HELP");
        // Enters once the FIRST tile reaches level 26. The food figure in the popup is element 0
        // of CoreBuildCost(Settlement, 1, 2), formatted with ToIdleNum when the quest is built,
        // not when the popup shows.
        quest.CreateStep("11.INFO", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___TileHasLevel(TILE_NAME_FIRST, 26)
             ._EnterCondsEnd()
             ._ActionPopupMessage(
                 "Maybe <b>stop spending <sprite name=\"food\"> on upgrades</b> now\nand focus on <style=\"tutorial_emph\">collecting</style>.\n\nYou need "
                 + BalanceTools.CoreBuildCost(BuildingType.Settlement, 1, 2)[0]
                               .ToIdleNum()
                 + " <sprite name=\"food\"> for the next land tile.",
                 0f)
             .CreateNext("11.INFO.CLOSE")
             .______________________________________________________()
             ._ActionShowMessage(
                 "SPEEDUP, COLLECT and UPGRADE\nto fill up the <sprite name=\"food\"> bar...",
                 false,
                 0f)
             ._ActionQuestComplete();

        // A second entry step of the same quest. As soon as resources reach the full
        // CoreBuildCost(Settlement, 1, 2) list it completes the quest, whether or not the level 26
        // popup ever appeared.
        quest.CreateStep("12", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___ResourceAmountReached(
                 new List<double>(
                     BalanceTools.CoreBuildCost(BuildingType.Settlement, 1, 2)))
             ._EnterCondsEnd()
             ._ActionQuestComplete();
      }
    }

    /// <summary>
    /// Builds the second-land claim quest, and always tags the SECOND cell, even when the quest is
    /// complete, because later quests still target that tag.
    /// </summary>
    void CreateQuest2(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_2_2NDLAND_CLAIM)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_2_2NDLAND_CLAIM);
        // Enters on an And block of two conditions: FIRST has a Foodgatherer and resources meet
        // the same settlement cost used by the HELP quest. Saving is suppressed from here until
        // step "2.7" allows it under the same name.
        quest.CreateStep("0", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .__And(false)
             .___TileHasBuilding(TILE_NAME_FIRST, BuildingType.Foodgatherer)
             .___ResourceAmountReached(
                 new List<double>(
                     BalanceTools.CoreBuildCost(BuildingType.Settlement, 1, 2)))
             .__EndBlock()
             ._EnterCondsEnd()
             ._ActionSupressSaveGame(QUEST_NAME_2_2NDLAND_CLAIM)
             ._ComboTapHex(
                 TILE_NAME_SECOND,
                 true,
                 "You have enough <sprite name=\"food\"> to\nexpand your kingdom.\nSelect the next land tile!")
             .CreateNext("1")
             .______________________________________________________()
             ._ComboTapButton("BTN_CLAIMLAND", "Claim it!")
             ._ExitCondsBegin()
             .___TileHasBuilding(TILE_NAME_SECOND, BuildingType.Settlement)
             ._ExitCondsEnd()
             .CreateNext("2.7")
             .______________________________________________________()
             ._ActionAllowSaveGame(QUEST_NAME_2_2NDLAND_CLAIM)
             ._ActionQuestComplete();
      }

      // Written on every run, unlike the FIRST tag, because CreateQuest3, CreateQuest4 and
      // CreateQuest5 all use TILE_NAME_SECOND.
      contexts.game.GetGridEntity(new GridPoint2(-1, 1))
              .ReplaceQuestTag(TILE_NAME_SECOND);
    }

    /// <summary>
    /// Chained after quest 2 through a QuestComplete entry condition rather than by creation order.
    /// </summary>
    void CreateQuest3_2ndFoodGatherer(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_3_2NDLAND_FOODGATHERER)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_3_2NDLAND_FOODGATHERER);
        // The "DELAY" step only waits for QUEST_NAME_2 to complete. The "INIT" step forbids
        // building on the foodstore shrine hex, exits when SECOND has a Foodgatherer, and lifts
        // the ban before completing. The forbid and allow calls bracket the exit conditions, so
        // the ban lasts for that step.
        quest.CreateStep("DELAY", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___QuestComplete(QUEST_NAME_2_2NDLAND_CLAIM)
             ._EnterCondsEnd()
             .CreateNext("INIT")
             .______________________________________________________()
             ._ActionShowMessage(
                 "Build your 2nd <style=\"tutorial_emph\">food gatherer</style>.<line-height=14>\n\n<size=-1>Collect <sprite name=\"food\"> from your first one\nif you don't have enough.",
                 false,
                 0f)
             ._ActionForbidBuildOnHex(TILE_NAME_FOODSTORE_SHRINE, true)
             ._ExitCondsBegin()
             .___TileHasBuilding(TILE_NAME_SECOND, BuildingType.Foodgatherer)
             ._ExitCondsEnd()
             ._ActionForbidBuildOnHex(TILE_NAME_FOODSTORE_SHRINE, false)
             ._ActionQuestComplete();
      }
    }

    /// <summary>
    /// Explains and asks for the foodstore shrine, with a shortcut for saves that already own it.
    /// </summary>
    private void CreateQuest4_FoodStoreShrine(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_4_FOODSTORE_SHRINE)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_4_FOODSTORE_SHRINE);
        // The "PRECHECK" step completes the quest at once when the foodstore shrine tile is
        // already player-owned, so none of the explanation steps run.
        quest.CreateStep("PRECHECK", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .__And(true)
             .___TileIsPlayerOwned(TILE_NAME_FOODSTORE_SHRINE)
             ._EnterCondsEnd()
             ._ActionQuestComplete();

        // Waits for quest 3, then walks through the shrine popups. The claim cost shown is element
        // 0 of CoreBuildCost(Settlement, 1, 3), fixed at build time. After the shrine is owned,
        // step "4" waits for the claim-effect popup's OK button before its last message.
        quest.CreateStep("-1", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___QuestComplete(QUEST_NAME_3_2NDLAND_FOODGATHERER)
             ._EnterCondsEnd()
             .CreateNext("0")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "<b>Awesome!</b>\nYou can now start <style=\"tutorial_emph\">upgrading</style> this\nbuilding as well!\n\nBut first let's have a look at\nthe next land tile...",
                 2f)
             .CreateNext("1.1")
             .______________________________________________________()
             ._ComboTapHex(TILE_NAME_FOODSTORE_SHRINE, true, "Select the shrine...")
             .CreateNext("1.2")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "This piece of land contains a\n<style=\"tutorial_emph\">Shrine Of Knowledge</style>.\nClaiming it will unlock the <style=\"tutorial_emph\">Foodstore Building</style>.",
                 2f)
             .CreateNext("1.3")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "A <style=\"tutorial_emph\">food store</style> will send carts to\n<style=\"tutorial_emph\">collect <sprite name=\"food\"> automatically</style>.",
                 0f)
             .CreateNext("1.4")
             .______________________________________________________()
             ._ActionPopupMessage("Even when the game is closed!", 0f)
             .CreateNext("2")
             .______________________________________________________()
             ._ActionShowMessage(
                 "Claim the Shrine Of Knowledge.\nIt costs "
                 + BalanceTools.CoreBuildCost(BuildingType.Settlement, 1, 3)[0]
                               .ToIdleNum()
                 + " <sprite name=\"food\">.",
                 false,
                 0f)
             ._ActionZoomToHex(TILE_NAME_SECOND)
             ._ExitCondsBegin()
             .___TileIsPlayerOwned(TILE_NAME_FOODSTORE_SHRINE)
             ._ExitCondsEnd()
             ._ActionHideMessage()
             .CreateNext("4")
             .______________________________________________________()
             ._EnterCondsBegin()
             .___UiButtonPressed("BTN_CLAIMEFFECT_POPUP_OK")
             ._EnterCondsEnd()
             ._ActionPopupMessage("Claim more land to build the food store",
                                  0.5f)
             .CreateNext("5")
             .______________________________________________________()
             ._ActionQuestComplete();
      }
    }

    /// <summary>
    /// Asks for any food store and then explains cart capacity. It also re-tags (-2, 3), matching
    /// the fixed tag placed in CreateQuests.
    /// </summary>
    private void CreateQuest5_BuildFoodStore(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_5_BUILD_FOODSTORE)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_5_BUILD_FOODSTORE);
        // Enters after quest 4. It forbids building on BEFORE_FOREST_SHRINE until a FoodStore
        // exists on any tile, then lifts the ban. Step "3.1" taps SECOND with a null message.
        quest.CreateStep("1.3", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___QuestComplete(QUEST_NAME_4_FOODSTORE_SHRINE)
             ._EnterCondsEnd()
             ._ActionShowMessage("Claim more land and build a food store.",
                                 false,
                                 0f)
             ._ActionForbidBuildOnHex(TILE_NAME_BEFORE_FOREST_SHRINE, true)
             ._ExitCondsBegin()
             .___AnyTileHasBuilding(BuildingType.FoodStore)
             ._ExitCondsEnd()
             ._ActionForbidBuildOnHex(TILE_NAME_BEFORE_FOREST_SHRINE, false)
             .CreateNext("2")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "<b>Very Good!</b>\nCarts will now collect the <sprite name=\"food\"> for you.",
                 2f)
             .CreateNext("3")
             .______________________________________________________()
             ._ActionPopupMessage("But look, they can't carry everything!", 0f)
             .CreateNext("3.1")
             .______________________________________________________()
             ._ComboTapHex(TILE_NAME_SECOND, true, null)
             .CreateNext("3.2")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "The fruit gatherers are producing <sprite name=\"food\">\nfaster than the carts can take it away!",
                 5f)
             .CreateNext("4")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "Upgrading the foodstore building will\n<style=\"tutorial_emph\">increase the cart's carry capacity</style>!",
                 0f)
             ._ActionQuestComplete();
      }

      contexts.game.GetGridEntity(new GridPoint2(-2, 3))
              .ReplaceQuestTag(TILE_NAME_FIRST_FOODSTORE);
    }

    /// <summary>
    /// Asks for the first food store at level 10, then runs a series of explanatory popups.
    /// </summary>
    void CreateQuest6_UpgradeFoodStore(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_6_UPGRADE_FOODSTORE)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_6_UPGRADE_FOODSTORE);

        // TileHasLevel checks the cell tagged FIRST_FOODSTORE, which is the fixed cell (-2, 3), so
        // only the building on that cell counts toward level 10. Building on BEFORE_FOREST_SHRINE
        // is forbidden for the length of this step.
        quest.CreateStep("1.3", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___QuestComplete(QUEST_NAME_5_BUILD_FOODSTORE)
             ._EnterCondsEnd()
             ._ActionShowMessage(
                 "Upgrade Foodstore To Level 10.\nCarts will carry more with every upgrade!<line-height=10>\n\n\n<size=-1><color=#cccccc>Don't forget to also upgrade your other buildings.",
                 false,
                 0f)
             ._ActionForbidBuildOnHex(TILE_NAME_BEFORE_FOREST_SHRINE, true)
             ._ExitCondsBegin()
             .___TileHasLevel(TILE_NAME_FIRST_FOODSTORE, 10)
             ._ExitCondsEnd()
             ._ActionForbidBuildOnHex(TILE_NAME_BEFORE_FOREST_SHRINE, false)
             .CreateNext("2")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "Good. You reached another boost tier!\n\nThis boost tier added 1 cart,\neffectively <style=\"tutorial_emph\">doubling the transport capacity</style>!",
                 0.5f)
             .CreateNext("3")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "This should be enough to transport\neverything from the Fruit Gatherers.\n\nFor now.",
                 0f)
             .CreateNext("3.1")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "At the moment you have \n<style=\"tutorial_emph\">optimal idle production</style>\nwhen the game is closed!",
                 0f)
             .CreateNext("4")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "When you increase production, make sure\nto increase transport capacity as well.",
                 0f)
             .CreateNext("5")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "Distance is also important!\n\nIf the Foodstore is far away,\nthe carts have to travel longer\nand are less efficient.",
                 0f)
             ._ActionQuestComplete();
      }

      contexts.game.GetGridEntity(new GridPoint2(-2, 3))
              .ReplaceQuestTag(TILE_NAME_FIRST_FOODSTORE);
    }

    /// <summary>
    /// A single-step quest that runs after quest 6 completes.
    /// </summary>
    void CreateQuest7_ClaimNextLand(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_7_CLAIM_NEXT_LAND)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_7_CLAIM_NEXT_LAND);
        // Completes as soon as the BEFORE_FOREST_SHRINE tile is player-owned.
        quest.CreateStep("1", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___QuestComplete(QUEST_NAME_6_UPGRADE_FOODSTORE)
             ._EnterCondsEnd()
             ._ActionShowMessage("Claim the next land tile!", false, 0f)
             ._ExitCondsBegin()
             .___TileIsPlayerOwned(TILE_NAME_BEFORE_FOREST_SHRINE)
             ._ExitCondsEnd()
             ._ActionQuestComplete();
      }
    }

    /// <summary>
    /// The last numbered quest. Its name is the prerequisite for the first guide quests.
    /// </summary>
    void CreateQuest8_WoodShrine(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_8_GET_WOOD_SHRINE_INSTRUCTIONS)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_8_GET_WOOD_SHRINE_INSTRUCTIONS);
        // Enters after quest 7 and ends by highlighting the HARDCODED_GUIDEQUEST_HUD element,
        // which is the point where the guide quests built in CreateGuideQuests take over.
        quest.CreateStep("1.3", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___QuestComplete(QUEST_NAME_7_CLAIM_NEXT_LAND)
             ._EnterCondsEnd()
             ._ActionPopupMessage(
                 "Further upgrading the foodstore\nrequires <sprite name=\"wood\">.",
                 1f)
             .CreateNext("2")
             .______________________________________________________()
             ._ActionPopupMessage("Check out the shrine ahead.", 0.5f)
             .CreateNext("3")
             .______________________________________________________()
             ._ComboTapHex(TILE_NAME_FOREST_SHRINE, true, "Tap the shrine...")
             .CreateNext("4")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "This shrine will unlock\n<style=\"tutorial_emph\">forest settlements</style>.",
                 1f)
             .CreateNext("5")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "Claim the shrine, and you will be able\nto claim forest tiles and\nbuild the <style=\"tutorial_emph\">woodcutter</style>.",
                 0f)
             .CreateNext("6")
             .______________________________________________________()
             ._ActionHighlightUi("HARDCODED_GUIDEQUEST_HUD", true)
             ._ActionQuestComplete();
      }
    }

    private void CreateQuest5(QuestContext _ctx) {
      if (!CheckIsComplete(OLDQUEST_NAME_FIVE)) {
        var quest = _ctx.CreateQuest(OLDQUEST_NAME_FIVE);
        quest.CreateStep("CHECK", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .__And(true)
             .___TileIsPlayerOwned(TILE_NAME_FOODSTORE_SHRINE)
             ._EnterCondsEnd()
             ._ActionHideMessage()
             ._ActionQuestComplete();

        quest.CreateStep("1.3", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .___TileIsPlayerOwned(TILE_NAME_BEFORE_FOREST_SHRINE)
             ._EnterCondsEnd()
             ._ActionPopupMessage("More shrines!", 1f)
             .CreateNext("2")
             .______________________________________________________()
             ._ComboTapHex(TILE_NAME_FOODSTORE_SHRINE, true, "Check this out...")
             .CreateNext("4")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "This shrine will unlock the\n<b>FOOD STORAGE</b> building.",
                 1f)
             .CreateNext("5")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "A <b>FOOD STORE</b>\n will <b>collect <sprite name=\"food\"> automatically</b>.",
                 0f)
             .CreateNext("6")
             .______________________________________________________()
             ._ActionPopupMessage("Even when the game is closed!</b>", 0f)
             .CreateNext("7.2")
             .______________________________________________________()
             ._ActionShowMessage("Get the shrine!", false, 0f)
             .CreateNext("7.3.1")
             .______________________________________________________()
             ._EnterCondsBegin()
             .___ResourceAmountReached(
                 new List<double>(
                     BalanceTools.CoreBuildCost(BuildingType.Settlement, 1, 6)))
             ._EnterCondsEnd()
             ._ComboTapHex(TILE_NAME_FOODSTORE_SHRINE, true, "Claim it!")
             .CreateNext("7.3.2")
             .______________________________________________________()
             ._ComboTapButton("BTN_CLAIMLAND", "Claim it!")
             .CreateNext("7.3")
             .______________________________________________________()
             ._EnterCondsBegin()
             .___TileIsPlayerOwned(TILE_NAME_FOODSTORE_SHRINE)
             ._EnterCondsEnd()
             ._ActionPopupMessage("Very good!\nNow you can build the FOOD STORE.",
                                  1f)
             .CreateNext("8")
             .______________________________________________________()
             ._ActionQuestComplete();
      }
    }

    private void CreateQuest6(QuestContext _ctx) {
      if (!CheckIsComplete(OLDQUEST_NAME_SIX)) {
        var quest = _ctx.CreateQuest(OLDQUEST_NAME_SIX);
        quest.CreateStep("CHECK", true)
             .______________________________________________________()
             ._EnterCondsBegin()
             .__And(true)
             .___AnyTileHasBuilding(BuildingType.FoodStore)
             ._EnterCondsEnd()
             ._ActionHideMessage()
             ._ActionQuestComplete();

        quest.CreateStep("0.DELAY", true)
             .CreateNext("1")
             .______________________________________________________()
             ._EnterCondsBegin()
             .___QuestComplete(OLDQUEST_NAME_FIVE)
             ._EnterCondsEnd()
             ._ActionShowMessage(
                 "Build a FOOD STORAGE building.\nYou need an empty GRASSLAND tile for that.",
                 false,
                 0f)
             .CreateNext("9")
             .______________________________________________________()
             ._EnterCondsBegin()
             .___AnyTileHasBuilding(BuildingType.FoodStore)
             ._EnterCondsEnd()
             ._ActionPopupMessage(
                 "Nice!\nWhen you close the game now,\nyour kingdom will keep producing <sprite name=\"food\">!",
                 1f)
             .CreateNext("10")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "UPGRADE this building and\nthe carts will be able to transport more.",
                 0f)
             .CreateNext("11")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "You need <sprite name=\"wood\"> to upgrade this.\nA WOODCUTTER will help here...",
                 0f)
             .CreateNext("END")
             .______________________________________________________()
             ._ActionQuestComplete();
      }
    }

    /// <summary>
    /// Built only on the numbered-quest branch. It triggers on the first Woodcutter anywhere and
    /// points at the stockpile shrine cell.
    /// </summary>
    void CreateQuestExplainWoodcutter(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_EXPLAIN_WOODCUTTER)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_EXPLAIN_WOODCUTTER);
        // The "CHECK" entry condition is any tile having a Woodcutter. Step "3" taps the
        // STOCKPILE_SHRINE tag, which CreateQuests places later from map data.
        quest.CreateStep("CHECK", true)
             ._EnterCondsBegin()
             .___AnyTileHasBuilding(BuildingType.Woodcutter)
             ._EnterCondsEnd()
             ._ActionPopupMessage("You are now producing <sprite name=\"wood\">.",
                                  1f)
             .CreateNext("1")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "You have to collect the <sprite name=\"wood\"> manually\nuntil you build a Stockpile building.",
                 0f)
             .CreateNext("2")
             .______________________________________________________()
             ._ActionPopupMessage("It will unlock with a shrine...", 0f)
             .CreateNext("3")
             .______________________________________________________()
             ._ComboTapHex(TILE_NAME_STOCKPILE_SHRINE, true, null)
             .CreateNext("4")
             ._ActionQuestComplete();
      }
    }

    /// <summary>
    /// Keeps the reset button hidden until prestige becomes available, then introduces it.
    /// </summary>
    void CreateQuestIntroduceReset(QuestContext _ctx) {
      if (!CheckIsComplete(QUEST_NAME_INTRODUCE_RESET)) {
        var quest = _ctx.CreateQuest(QUEST_NAME_INTRODUCE_RESET);
        // "HIDEUI" hides BTN_RESETGAME_HIDER right away. Step "1" waits for
        // PlayerIsGainingPrestige, unhides it, and switches the UI to Normal mode before prompting
        // a tap on BTN_RESETGAME.
        quest.CreateStep("HIDEUI", true)
             .______________________________________________________()
             ._ActionHideUi("BTN_RESETGAME_HIDER")
             .CreateNext("1")
             .______________________________________________________()
             ._EnterCondsBegin()
             .___PlayerIsGainingPrestige()
             ._EnterCondsEnd()
             ._ActionUnhideUiAction("BTN_RESETGAME_HIDER")
             ._ActionSetUiMode(GameUiMode.Mode.Normal)
             ._ActionPopupMessage(
                 "You can now reset the game\nto earn prestige points and increase\nyour overall production!",
                 0f)
             .CreateNext("2")
             .______________________________________________________()
             ._ComboTapButton("BTN_RESETGAME", "Tap the prestige button below...")
             .CreateNext("3")
             .______________________________________________________()
             ._ActionPopupMessage(
                 "You should perform your first reset\nwhen it yields you at least 10 prestige.\nThis will <color=\"green\"><b>double your production</b>!",
                 0f)
             .CreateNext("4")
             .______________________________________________________()
             ._ActionHideMessage()
             ._ActionQuestComplete();
      }
    }

    /// <summary>
    /// Builds the guide quests. The fourth argument of each call is the name of another quest in
    /// this file, which gives this layout: QUEST_NAME_8 leads to ClaimForestShrine, BuildWoodcutter
    /// and UpgradeWoodCutter. UpgradeWoodCutter branches to UpgradeFoodStore then SecondFoodStore,
    /// and to ClaimStockPile, BuildStockPile and UpgradeStockPile. QUEST_NAME_8 also leads to
    /// 2FoodGather25 then 3FoodGather50.
    /// </summary>
    private void CreateGuideQuests(QuestContext _ctx) {
      // Each reward list starts from ResourceTools.CreateResourceList, and one index is set. Index
      // 1 gets 50, 1000 or 10000 and index 0 gets 10000 or 1000; the other entries stay as
      // created.
      var reward = ResourceTools.CreateResourceList();
      reward[1] = 50;

      var reward2 = ResourceTools.CreateResourceList();
      reward2[1] = 1000;

      var reward3 = ResourceTools.CreateResourceList();
      reward3[1] = 10000;

      var reward4 = ResourceTools.CreateResourceList();
      reward4[0] = 10000;

      var reward5 = ResourceTools.CreateResourceList();
      reward5[0] = 1000;

      // The completion lambda receives the condition helper, so each guide quest's goal is written
      // with the same condition calls as the tutorial steps.
      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_ClaimForestShrine",
          QUEST_NAME_8_GET_WOOD_SHRINE_INSTRUCTIONS,
          "Claim the forest shrine",
          null,
          null,
          _helper => _helper.___TileIsPlayerOwned(TILE_NAME_FOREST_SHRINE),
          new Reward{Resources = reward5});
      // HasAmountBuildingsWithLevel(Woodcutter, 1, 1) is the count-then-level form used below. For
      // example, (Foodgatherer, 2, 25) asks for 2 food gatherers at level 25, matching each
      // quest's title text.
      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_BuildWoodcutter",
          "GQ_ClaimForestShrine",
          "Build a woodcutter",
          "Build a woodcutter on a forest tile",
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.Woodcutter,
                         1,
                         1),
          new Reward{Resources = reward});

      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_UpgradeWoodCutter",
          "GQ_BuildWoodcutter",
          "Have a lvl 10 woodcutter",
          null,
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.Woodcutter,
                         1,
                         10),
          new Reward{Resources = reward});

      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_UpgradeFoodStore",
          "GQ_UpgradeWoodCutter",
          "Have a lvl 25 food store",
          null,
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.FoodStore,
                         1,
                         25),
          new Reward{Resources = reward2});

      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_SecondFoodStore",
          "GQ_UpgradeFoodStore",
          "Have 2 food stores",
          null,
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.FoodStore,
                         2,
                         1),
          new Reward{Resources = reward2});

      // Starts from QUEST_NAME_8 rather than from the woodcutter chain, so the food gatherer goals
      // open alongside ClaimForestShrine.
      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_2FoodGather25",
          QUEST_NAME_8_GET_WOOD_SHRINE_INSTRUCTIONS,
          "Have 2 lvl 25 food gatherers",
          null,
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.Foodgatherer,
                         2,
                         25),
          new Reward{Resources = reward5});

      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_3FoodGather50",
          "GQ_2FoodGather25",
          "Have 3 lvl 50 food gatherers",
          null,
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.Foodgatherer,
                         3,
                         50),
          new Reward{Resources = reward5});

      // Depends on GQ_UpgradeWoodCutter, so it opens at the same time as GQ_UpgradeFoodStore, not
      // after it.
      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_ClaimStockPile",
          "GQ_UpgradeWoodCutter",
          "Claim the stockpile shrine",
          null,
          null,
          _helper => _helper.___TileIsPlayerOwned(TILE_NAME_STOCKPILE_SHRINE),
          new Reward{Resources = reward4});

      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_BuildStockPile",
          "GQ_ClaimStockPile",
          "Build a stockpile",
          null,
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.Stockpile,
                         1,
                         1),
          new Reward{Resources = reward2});

      QuestExtension.CreateGuideQuest(
          _ctx,
          contexts,
          "GQ_UpgradeStockPile",
          "GQ_BuildStockPile",
          "Have a lvl 10 stockpile",
          null,
          null,
          _helper => _helper.___HasAmountBuildingsWithLevel(
                         BuildingType.Stockpile,
                         1,
                         10),
          new Reward{Resources = reward3});
    }


    /// <summary>
    /// Tests exact string membership in the persisted completed set. Suffixed names such as the
    /// HELP key are separate entries, and a name never stored counts as not complete.
    /// </summary>
    private bool CheckIsComplete(string _questName) {
      var res
          = contexts.gameMetaState.questCompletedState.CompletedQuests.Contains(
              _questName);
      return res;
    }
  }
}
