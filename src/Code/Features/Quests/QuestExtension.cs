/*
 * Builds quest definitions as entities in the quest context through chained extension calls.
 * CreateQuest makes the quest entity, and CreateStep adds step entities whose ids go into the
 * quest's step list. Actions and conditions become further entities tied back by QuestIdRef,
 * StepIdRef and dotted ids such as Q1.1.HIGHLIGHTOFF. A chain moves between StepHelper, which adds
 * actions and links steps, and CondHelper, which adds conditions to a step or an AND block; each
 * _ExitCondsBegin opens a new step, so the actions after it run once its conditions hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Code.Features.Quests
{
	public static class QuestExtension
	{
		/// <summary>
		/// Carries the context and quest entity so CreateStep can add steps to that quest.
		/// </summary>
		public class QuestHelper
		{
			public QuestContext Context;
			public QuestEntity Quest;
		}

		//Functions are always added to this type only if this type is already returned, that's why they are chained
		public class StepHelper
		{
			public QuestContext Context;
			public QuestEntity Step;
			public QuestEntity Quest;
			public QuestHelper QuestHelper;
			/// <summary>
			/// Set once any condition is attached to Step. While it is false, _SetNext,
			/// _ExitCondsEnd and _ActionQuestComplete add a pre-fulfilled NOCOND condition first.
			/// </summary>
			public bool HasConditions;
			/// <summary>
			/// Short step id without the quest prefix; _ExitCondsBegin appends _EXIT to it.
			/// </summary>
			public string Id;
		}

		//Functions are always added to this type only if this type is already returned, that's why they are chained
		public class CondHelper
		{
			public QuestContext Context;
			public QuestEntity Step;
			public QuestEntity Quest;
			/// <summary>
			/// AND condition entity that new conditions are registered under; null means they
			/// attach straight to Step.
			/// </summary>
			public QuestEntity ParentCond;
			/// <summary>
			/// Scope returned by __EndBlock; null at the top level.
			/// </summary>
			public CondHelper ParentCondHelper;
			public QuestHelper QuestHelper;
			public StepHelper StepHelper;
		}

#region QuestHelper

		/// <summary>
		/// The quest entity starts with its id and an empty step list, and the returned helper
		/// begins a chain.
		/// </summary>
		public static QuestHelper CreateQuest(this QuestContext _ctx, string _questId)
		{
			var quest = _ctx.CreateEntity();
			quest.AddQuestId(_questId);
			quest.AddQuest(new List<string>());

			var questHelper = new QuestHelper();
			questHelper.Context = _ctx;
			questHelper.Quest = quest;
			return questHelper;
		}

		/// <summary>
		/// Throws unless the entity has both QuestId and Quest. Step ids carry the quest id as
		/// prefix, e.g. quest Q1 and step 1 give Q1.1. Only steps made with _active true start
		/// Listening, and ids are appended to StepIds in creation order.
		/// </summary>
		public static StepHelper CreateStep(this QuestHelper _questHelper, string _stepId, bool _active = false)
		{
			var quest = _questHelper.Quest;
			if (!quest.hasQuestId || !quest.hasQuest)
				throw new Exception("Not a quest");
			var idOfTheStep = quest.questId.Value + "." + _stepId;
			var step = _questHelper.Context.CreateEntity();
			step.AddQuestIdRef(quest.questId.Value);
			step.isStep = true;
			step.AddStepId(idOfTheStep);
			step.AddStepActivationActions(new List<string>());
			if (_active) step.isListening = true;
			//STEP CHAIN
			quest.quest.StepIds.Add(idOfTheStep);
			var stepHelper = new StepHelper();
			stepHelper.Context = _questHelper.Context;
			stepHelper.Step = step;
			stepHelper.Quest = quest;
			stepHelper.QuestHelper = _questHelper;
			stepHelper.Id = _stepId;
			return stepHelper;
		}

		/// <summary>
		/// Adds NOCOND first if the step has no conditions yet. It then appends the successor's
		/// full id to StepNext, creating the list on first use, so one step can point to several
		/// next steps; the next step itself is not created.
		/// </summary>
		public static StepHelper _SetNext(this StepHelper _stepHelper, string _nextStepId)
		{
			if (!_stepHelper.HasConditions) _stepHelper._NoConditions();
			var step = _stepHelper.Step;
			var idOfTheNextStep = _stepHelper.Quest.questId.Value + "." + _nextStepId;
			if (step.hasStepNext)
			{
				step.stepNext.StepIds.Add(idOfTheNextStep);
			}
			else
			{
				step.AddStepNext(new List<string> { idOfTheNextStep });
			}
			return _stepHelper;
		}

		/// <summary>
		/// Links and then creates the next step, returning its helper; the new step is not
		/// Listening.
		/// </summary>
		public static StepHelper CreateNext(this StepHelper _stepHelper, string _nextStepId)
		{
			_SetNext(_stepHelper, _nextStepId);
			return _stepHelper.QuestHelper.CreateStep(_nextStepId);
		}
#endregion

#region CondHelper

		/// <summary>
		/// Closes an entry block and returns to the same step, whose actions follow.
		/// </summary>
		public static StepHelper _EnterCondsEnd(this CondHelper _condHelper)
		{
			return _condHelper.StepHelper;
		}

		/// <summary>
		/// The helper has no ParentCond, so conditions added through it attach directly to the
		/// current step and gate that step itself.
		/// </summary>
		public static CondHelper _EnterCondsBegin(this StepHelper _stepHelper)
		{
			var condHelper = new CondHelper();
			condHelper.Context = _stepHelper.Context;
			condHelper.Step = _stepHelper.Step;
			condHelper.Quest = _stepHelper.Quest;
			condHelper.QuestHelper = _stepHelper.QuestHelper;
			condHelper.StepHelper = _stepHelper;
			return condHelper;
		}

		/// <summary>
		/// Adds a condition with suffix NOCOND that is already fulfilled, e.g. Q1.1.NOCOND.
		/// </summary>
		public static StepHelper _NoConditions(this StepHelper _stepHelper)
		{
			var condHelper = new CondHelper();
			condHelper.Context = _stepHelper.Context;
			condHelper.Step = _stepHelper.Step;
			condHelper.Quest = _stepHelper.Quest;
			condHelper.QuestHelper = _stepHelper.QuestHelper;
			condHelper.StepHelper = _stepHelper;
			var idOfTheCondition = "NOCOND";
			var cond = condHelper.AddConditionHelper(idOfTheCondition);
			cond.isConditionFulfilled = true;
			return _stepHelper;
		}


		/// <summary>
		/// Does nothing except return the helper, so a chain can contain a visual separator.
		/// </summary>
		public static StepHelper ______________________________________________________(this StepHelper _stepHelper)
		{
			return _stepHelper;
		}

		/// <summary>
		/// Opens a new step named after the current one plus _EXIT, e.g. 1 becomes 1_EXIT with full
		/// id Q1.1_EXIT. It links the current step to that step and returns a CondHelper aimed at
		/// it. Conditions added next gate the exit step, and actions after _ExitCondsEnd belong to
		/// it. Calling it on an exit step nests the suffix: 1_EXIT_EXIT.
		/// </summary>
		public static CondHelper _ExitCondsBegin(this StepHelper _stepHelper)
		{
			var idOfTheExitStep = _stepHelper.Id + "_EXIT";
			_stepHelper._SetNext(idOfTheExitStep);
			var stepHelper = _stepHelper.QuestHelper.CreateStep(idOfTheExitStep);
			var condHelper = new CondHelper();
			condHelper.Context = stepHelper.Context;
			condHelper.Step = stepHelper.Step;
			condHelper.Quest = _stepHelper.Quest;
			condHelper.QuestHelper = _stepHelper.QuestHelper;
			condHelper.StepHelper = stepHelper;
			return condHelper;
		}

		/// <summary>
		/// Returns the exit step's helper; if the block added no condition, the exit step gets
		/// NOCOND.
		/// </summary>
		public static StepHelper _ExitCondsEnd(this CondHelper _condHelper)
		{
			if (!_condHelper.StepHelper.HasConditions) _condHelper.StepHelper._NoConditions();
			return _condHelper.StepHelper;
		}
		/// <summary>
		/// Returns the enclosing scope after an __And block; at the top level this is null.
		/// </summary>
		public static CondHelper __EndBlock(this CondHelper _condHelper)
		{
			return _condHelper.ParentCondHelper;
		}

		/// <summary>
		/// Creates an AND condition with an empty subcondition list, optionally marked Once, whose
		/// id is the current base plus AND, e.g. Q1.1.AND. The returned child helper uses it as
		/// ParentCond, so the conditions that follow become its subconditions until __EndBlock.
		/// </summary>
		public static CondHelper __And(this CondHelper _condHelper, bool _once = false)
		{
			var step = _condHelper.Step;
			var ctx = _condHelper.Context;

			var andCondEntity = ctx.CreateEntity();
			andCondEntity.AddQuestIdRef(step.questIdRef.Value);
			andCondEntity.AddStepIdRef(step.stepId.Value);

			andCondEntity.isAndCondition = true;
			andCondEntity.AddSubconditions(new List<string>());
			_condHelper.StepHelper.HasConditions = true;
			var idOfTheCondition = _condHelper.GetConditionIdBase();
			idOfTheCondition += "AND";
			andCondEntity.AddConditionId(idOfTheCondition);
			if (_once)
				andCondEntity.isOnceCondition = true;
			var condHelper = new CondHelper();
			condHelper.Context = ctx;
			condHelper.Step = step;
			condHelper.ParentCond = andCondEntity;
			condHelper.ParentCondHelper = _condHelper;
			condHelper.QuestHelper = _condHelper.QuestHelper;
			condHelper.StepHelper = _condHelper.StepHelper;

			return condHelper;
		} 


		/// <summary>
		/// Each ___ method adds one condition under the current scope and returns the incoming
		/// helper, not the new entity, so further conditions join the same scope.
		/// </summary>
		public static CondHelper ___AnyTileHasBuilding(this CondHelper _condHelper, BuildingType _buildingType)
		{
			var idOfTheCondition = "ANYTILEHASBUILDING"  ;
			var condHelper = _condHelper.AddConditionHelper(idOfTheCondition);
			condHelper.AddAnyTileHasBuildingCondition(_buildingType);
			return _condHelper;
		}

		public static CondHelper ___BuildingStorageFull(this CondHelper _condHelper, string _tileTag)
		{
			var condHelper = _condHelper.AddConditionHelper("STORAGEFULL");
			condHelper.AddBuildingStorageFullCondition(_tileTag);
			return _condHelper;
		}

		public static CondHelper ___HasAmountBuildingsWithLevel(this CondHelper _condHelper, BuildingType _buildingType, int _amount, int _level)
		{
			var condHelper = _condHelper.AddConditionHelper("HASBUILDINGSAMOUNTWITHLEVEL");
			condHelper.AddHasAmountBuildingsWithLevelCondition(_buildingType, _amount, _level);
			return _condHelper;
		}

		public static CondHelper ___PlayerIsGainingPrestige(this CondHelper _condHelper)
		{
			var condHelper = _condHelper.AddConditionHelper("PLAYERISGAININGPRESTIGE");
			condHelper.isPlayerIsGainingPrestigeCondition = true;
			return _condHelper;
		}

		public static CondHelper ___QuestComplete(this CondHelper _condHelper, string _questId)
		{
			// The quest id goes into the id, e.g. Q1.1.QuestComplete<Q0>, so checks on different
			// quests get different ids.
			var condHelper = _condHelper.AddConditionHelper("QuestComplete"+"<" + _questId + ">");
			condHelper.AddQuestCompleteCondition(_questId);
			return _condHelper;
		}

		public static CondHelper ___QuestHasState(this CondHelper _condHelper, string _questId, State.States _state)
		{
			var condHelper = _condHelper.AddConditionHelper("QuestHasState"+"<" + _questId + _state + ">");
			condHelper.AddQuestHasStateCondition(_questId, _state);
			return _condHelper;
		}

		public static CondHelper ___ResourceAmountReached(this CondHelper _condHelper, List<double> _minAmount)
		{
			var condHelper = _condHelper.AddConditionHelper("RESOURCESREACHED");
			condHelper.AddResourceAmountReachedCondition(_minAmount);
			return _condHelper;
		}

		public static CondHelper ___TileHasBuilding(this CondHelper _condHelper, string _tileTag, BuildingType _buildingType)
		{
			var condHelper = _condHelper.AddConditionHelper("TILEHASBUILDING");
			condHelper.AddTileHasBuildingCondition(_tileTag, _buildingType);
			return _condHelper;
		}

		public static CondHelper ___TileHasLevel(this CondHelper _condHelper, string _tileTag, int _level)
		{
			var condHelper = _condHelper.AddConditionHelper("TILEHASLEVEL");
			condHelper.AddTileHasLevelCondition(_tileTag, _level);
			return _condHelper;
		}

		public static CondHelper ___TileIsPlayerOwned(this CondHelper _condHelper, string _tileTag)
		{
			var condHelper = _condHelper.AddConditionHelper("TILEISPLAYEROWNED");
			condHelper.AddTileIsPlayerOwnedCondition(_tileTag);
			return _condHelper;
		}

		public static CondHelper ___TileWithTagSelected(this CondHelper _condHelper, string _tag)
		{
			var condHelper = _condHelper.AddConditionHelper("TILESEL"+"<" + _tag + ">");
			condHelper.AddTileTagSelectedCondition(_tag);
			return _condHelper;
		}

		public static CondHelper ___UiButtonPressed(this CondHelper _condHelper, string _tag)
		{
			var condHelper = _condHelper.AddConditionHelper("BUTTONPRESSED"+"<" + _tag + ">");
			condHelper.AddUiButtonPressedCondition(_tag);
			return _condHelper;
		}

#endregion

		/// <summary>
		/// Throws unless Step has StepId and the Step flag. The action id is the step id plus the
		/// custom part, and it is appended to the step's activation list, so actions keep the order
		/// of the chain.
		/// </summary>
		private static QuestEntity AddActionHelper(this StepHelper _stepHelper, string _customId)
		{
			var step = _stepHelper.Step;
			if (!step.hasStepId || !step.isStep)
				throw new Exception("Not a step");
			var actionId = step.stepId.Value + "." + _customId;

			var action = _stepHelper.Context.CreateEntity();
			action.AddQuestIdRef(step.questIdRef.Value);
			action.AddStepIdRef(step.stepId.Value);

			action.AddActionId(actionId);
			action.isStepAction = true;
			step.stepActivationActions.ActionIds.Add(actionId);
			return action;
		}

		/// <summary>
		/// Inside an AND block the condition records its parent's id and the parent lists the
		/// child, linking both ways; e.g. under Q1.1.AND a tile selection gets
		/// Q1.1.AND.TILESEL&lt;hex&gt;.
		/// </summary>
		private static QuestEntity AddConditionHelper(this CondHelper _condHelper, string _customId)
		{
			var step =_condHelper.Step;
			var ctx = _condHelper.Context;

			var condEntity = ctx.CreateEntity();
			condEntity.AddQuestIdRef(step.questIdRef.Value);
			condEntity.AddStepIdRef(step.stepId.Value);

			var idOfTheCondition = _condHelper.GetConditionIdBase();
			idOfTheCondition += _customId;
			condEntity.AddConditionId(idOfTheCondition);
			if (_condHelper.ParentCond != null)
			{
				condEntity.AddParentCondition(_condHelper.ParentCond.conditionId.Value);
				_condHelper.ParentCond.subconditions.Value.Add(idOfTheCondition);
			}
			_condHelper.StepHelper.HasConditions = true;
			return condEntity;
		}

		/// <summary>
		/// The base is the step id or, inside a block, the parent condition id, followed by a dot.
		/// </summary>
		private static string GetConditionIdBase(this CondHelper _condHelper)
		{
			var idOfTheCondition = _condHelper.ParentCond == null ? _condHelper.Step.stepId.Value + "." : _condHelper.ParentCond.conditionId.Value + ".";
			return idOfTheCondition;
		}


		//SOME USEFUL COMBOS OF EASY ACTIONS/CONDITIONS THAT I CALL FANCY COMBOS
		public static StepHelper _ComboTapHex(this StepHelper _stepHelper, string _tag, bool _moveCamera, string _message)
		{
			// Highlight and message become actions of the current step. An exit step then waits
			// for the tagged tile to be selected and turns the highlight off and hides the
			// message; that exit step's helper is returned.
			return _stepHelper._ActionHighlightHex(_tag, _moveCamera)._ActionShowMessage(_message)._ExitCondsBegin().___TileWithTagSelected(_tag)._ExitCondsEnd()._ActionHighlightOff()._ActionHideMessage();
		}

		public static StepHelper _ComboTapButton(this StepHelper _stepHelper, string _tag, string _message)
		{
			// Same pattern for a UI element: highlight it and show the message, then on the exit
			// step wait for that button and clear both.
			return _stepHelper._ActionHighlightUi(_tag)._ActionShowMessage(_message)._ExitCondsBegin().___UiButtonPressed(_tag)._ExitCondsEnd()._ActionHighlightOff()._ActionHideMessage();
		}

		public static StepHelper _ActionForbidBuildOnHex(this StepHelper _stepHelper, string _tag, bool _forbid)
		{
			var idOfTheAction = "FORBIDHEX"+"<" + _tag + ">";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			// The forbid flag is passed negated.
			action.AddForbidBuildOnHexAction(_tag, !_forbid);
			return _stepHelper;
		}

		public static StepHelper _ActionHideUi(this StepHelper _stepHelper, string _tag)
		{
			var idOfTheAction = "HIDEUI"+"<" + _tag + ">";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddHideUiAction(_tag, true);
			return _stepHelper;
		}

		public static StepHelper _ActionUnhideUiAction(this StepHelper _stepHelper, string _tag)
		{
			var idOfTheAction = "UNHIDEUI"+"<" + _tag + ">";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddHideUiAction(_tag, false);
			return _stepHelper;
		}


		public static StepHelper _ActionHighlightHex(this StepHelper _stepHelper, string _tag, bool _moveCamera = false)
		{
			var idOfTheAction = "HIGHLIGHTHEX"+"<" + _tag + ">";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddHighlightHexAction(_tag, _moveCamera);
			return _stepHelper;
		}

		public static StepHelper _ActionHighlightOff(this StepHelper _stepHelper)
		{
			const string idOfTheAction = "HIGHLIGHTOFF";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.isHighlightOffAction = true;
			return _stepHelper;
		}

		public static StepHelper _ActionHighlightUi(this StepHelper _stepHelper, string _tag, bool _blockRest = true)
		{
			var idOfTheAction = "HIGHLIGHTUI"+"<" + _tag + ">";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddHighlightUiAction(_tag, _blockRest);
			return _stepHelper;
		}

		public static StepHelper _ActionQuestComplete(this StepHelper _stepHelper)
		{
			// A completing step gets NOCOND if nothing else gates it.
			if (!_stepHelper.HasConditions) _stepHelper._NoConditions();
			const string idOfTheAction = "QUESTCOMPLETE";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.isQuestCompleteAction = true;
			return _stepHelper;
		}

		public static StepHelper _ActionRestrictCellInput(this StepHelper _stepHelper, List<string> _tagList)
		{
			const string idOfTheAction = "RESTRICTCELLINPUT";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddRestrictCellInputAction(_tagList);
			return _stepHelper;
		}

		public static StepHelper _ActionSetState(this StepHelper _stepHelper, State.States _newState)
		{
			var idOfTheAction = "SETSTATE"+"<" + _newState + ">";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddSetStateAction(_newState);
			return _stepHelper;
		}

		public static StepHelper _ActionSetUiMode(this StepHelper _stepHelper, GameUiMode.Mode _mode)
		{
			const string idOfTheAction = "SETUIMODE";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddSetUiModeAction(_mode);
			return _stepHelper;
		}

		public static StepHelper _ActionShowMessage(this StepHelper _stepHelper, string _msg, bool _withButton = false, float _delay = 0)
		{
			// A null message gives the HIDEMSG id, so passing null acts as a hide action.
			string idOfTheAction = _msg != null ? "SHOMSG" : "HIDEMSG";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddShowMessageAction(_msg, _withButton, _delay);
			return _stepHelper;
		}

		public static StepHelper _ActionPopupMessage(this StepHelper _stepHelper, string _msg, float _delay = 0)
		{
			string idOfTheAction = _msg != null ? "SHOMSG" : "HIDEMSG";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddShowMessageAction(_msg, true, _delay);
			// After showing the message with a button, an exit step waits for the
			// BTN_TUTORIALMESSAGE_OK press and hides the message. Later actions on the returned
			// helper therefore come after the message is dismissed.
			return _stepHelper._ExitCondsBegin().___UiButtonPressed("BTN_TUTORIALMESSAGE_OK")._ExitCondsEnd()._ActionHideMessage();
		}

		public static StepHelper _ActionHideMessage(this StepHelper _stepHelper)
		{
			const string idOfTheAction = "HIDEMSG";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			// Null text, no button and no delay is the hide form of ShowMessageAction.
			action.AddShowMessageAction(null, false, 0);
			return _stepHelper;
		}

		public static StepHelper _ActionSupressSaveGame(this StepHelper _stepHelper, string _reason)
		{
			const string idOfTheAction = "SUPRESSSAVE";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			// Suppress and allow share the SUPRESSSAVE id and differ only in the flag.
			action.AddSuppressSaveAction(_reason, true);
			return _stepHelper;
		}

		public static StepHelper _ActionAllowSaveGame(this StepHelper _stepHelper, string _reason)
		{
			const string idOfTheAction = "SUPRESSSAVE";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddSuppressSaveAction(_reason, false);
			return _stepHelper;
		}

		public static StepHelper _ActionZoomToHex(this StepHelper _stepHelper, string _tag)
		{
			var idOfTheAction = "HIGHLIGHTHEX"+"<" + _tag + ">";
			var action = _stepHelper.AddActionHelper(idOfTheAction);
			action.AddZoomToHexAction(_tag);
			return _stepHelper;
		}

		/// <summary>
		/// All in with text buttons
		/// </summary>
		public static void CreateGuideQuest(this QuestContext _ctx, Contexts _contexts, string _questId, string _prevId, string _shortDesc, string _longDesc, string _icon,
			Func<CondHelper, CondHelper> _conditions, Reward _reward)
		{
			// Quests already recorded as completed in the meta state are not built at all.
			if (_contexts.gameMetaState.questCompletedState.CompletedQuests.Contains(_questId))
			{
				return;
			}
			var questHelper = _ctx.CreateQuest(_questId);
			questHelper.Quest.AddState(State.States.Hidden);
			questHelper.Quest.AddIcon(_icon);
			questHelper.Quest.AddDescription(_shortDesc, _longDesc);
			questHelper.Quest.isGuideQuest = true;
			if (_reward != null) questHelper.Quest.AddReward(_reward);
			var stepHelper = questHelper.CreateStep("1", true);
			if (!String.IsNullOrEmpty(_prevId))
			{
				// With a predecessor, step 1 itself is gated: the previous quest must be Collected
				// and complete.
				stepHelper = stepHelper._EnterCondsBegin().___QuestHasState(_prevId, State.States.Collected).___QuestComplete(_prevId)._EnterCondsEnd();
			}
			// Trace for quest Q: step Q.1 sets Available, exit step Q.1_EXIT waits for state
			// Active, then Q.1_EXIT_EXIT opens for the caller's conditions.
			var conds = stepHelper._ActionSetState(State.States.Available)._ExitCondsBegin().___QuestHasState(_questId, State.States.Active)._ExitCondsEnd()._ExitCondsBegin();
			// Once those hold, that step sets Finished, and Q.1_EXIT_EXIT_EXIT waits for Collected
			// and completes the quest. Any helper derived from conds still carries the exit step
			// as its StepHelper.
			_conditions(conds)._ExitCondsEnd()._ActionSetState(State.States.Finished)
				._ExitCondsBegin().___QuestHasState(_questId, State.States.Collected)._ExitCondsEnd()._ActionQuestComplete();
		}

	}
}
