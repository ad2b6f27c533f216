using System;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;
using FullSerializer;

namespace Code.Features.Quests
{
    /// <summary>
    /// Ids of the steps that were active when the game was saved.
    /// </summary>
    [GameMetaState]
    [Unique]
    [fsObject("1")]
    [Serializable]
    public class QuestActiveStepState : IComponent
    {
        public List<string> ActiveSteps;
    }

    /// <summary>
    /// Ids of the completed quests, each held once.
    /// </summary>
    [GameMetaState]
    [Unique]
    [fsObject("1")]
    [Serializable]
    public class QuestCompletedState : IComponent
    {
        public List<string> CompletedQuests;

        /// <summary>
        /// Adds the id unless it is already there.
        /// </summary>
        public void MarkQuestComplete(string _questId)
        {
            if (!CompletedQuests.Contains(_questId))
            {
                CompletedQuests.Add(_questId);
            }
        }
    }

    /// <summary>
    /// Version of the quest layout the save was made with.
    /// </summary>
    [GameMetaState]
    [Unique]
    [fsObject("1")]
    [Serializable]
    public class QuestVersion : IComponent
    {
        public int Value;
    }
}
