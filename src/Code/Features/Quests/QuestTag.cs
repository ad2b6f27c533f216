/*
 * Game-context, serializable, uniquely indexed tag that quests use to find a cell entity.
 */
using System;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
    [Game]
    [Serializable]
    public class QuestTag : IComponent
    {
        [PrimaryEntityIndex]
        public string Value;
    }
}
