/*
 * Moves the camera to a tagged cell. The tag resolves to a game cell entity, and its grid position
 * selects the rendered hex from the render context's terrain grid. The camera controller singleton
 * then zooms to that hex's world position. Unknown tags are logged and skipped.
 */
using System.Collections.Generic;
using Code.Lib;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class ZoomToHexActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public ZoomToHexActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.ZoomToHexAction, QuestMatcher.Execute));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                string tag = e.zoomToHexAction.Tag;
                GameEntity cellEntity = contexts.game.GetEntityWithQuestTag(tag);

                // A missing tag is logged and skipped, so the remaining actions in the batch still
                // run.
                if (cellEntity == null)
                {
                    Debug.LogError("Invalid cell tag: " + tag);
                    continue;
                }

                // Requires the terrain render grid to exist in the render context; the cell
                // position indexes it directly.
                HexCell3D hex = contexts.render.terrainRenderGrid.Grid[cellEntity.GetCellPosition()];

                CameraController.Instance.ZoomToPos(hex.transform.position, 1);
            }
        }
    }
}
