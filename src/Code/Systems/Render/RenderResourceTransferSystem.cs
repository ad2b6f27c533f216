/*
 * Animates resource transfers. Each new ResourceTransferEvent spawns pooled sprite-and-label views
 * that pop up at the source cell, fly to the destination and return to the pool. A shared host
 * object owns the pool, runs coroutines for split transfers, and gives every view its tilt and
 * base scale.
 */
using System.Collections;
using System.Collections.Generic;
using Code.Features;
using Code.Lib;
using Code.Tools;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace Code.Systems.Render
{
    public class RenderResourceTransferSystem : ReactiveSystem<GameEventsEntity>
    {
        private readonly Contexts contexts;
        private readonly GameObject coroutineHost;
        private readonly ObjectPool spritesPool;
        public RenderResourceTransferSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
            // Views are parented here, so the host's 90° X rotation and 0.25 scale apply to all of
            // them.
            coroutineHost = new GameObject("ResourceTransfer");
            coroutineHost.AddComponent<CoroutineHost>();
            coroutineHost.transform.localRotation = Quaternion.Euler(90, 0, 0);
            coroutineHost.transform.localScale = Vector3.one * 0.25f;
            
            var animView = Resources.Load<GameObject>(Res.Names.ResourceTransferViewPrefab.ToString());
            spritesPool = new ObjectPool(animView, coroutineHost.transform);
            // The pool is built from the ResourceTransferViewPrefab resource and filled with 200
            // views in advance.
            spritesPool.Preallocate(200);
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return _entity.hasResourceTransferEvent;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            var map = contexts.render.terrainMap.Map;
            foreach (var e in _entities)
            {
                var rte = e.resourceTransferEvent;
                var dest = rte.Destination;
                var source = rte.Source;
                var wdest = map.GridToWorld(dest);
                var wsource = map.GridToWorld(source);

                // A split transfer shows the full amount once immediately, plus ten partial views
                // from the coroutine.
                if (rte.Split)
                {
                    coroutineHost.GetComponent<CoroutineHost>().StartCoroutine(SplitShow(Res.ResTypeToSprite(rte.Type), wsource, wdest, rte.Amount));
                    Show(Res.ResTypeToSprite(rte.Type), wsource, wdest, rte.Amount);
                }
                else
                {
                    Show(Res.ResTypeToSprite(rte.Type), wsource, wdest, rte.Amount);
                }
            }
        }

        /// <summary>
        /// Spreads the amount over ten views 0.1 seconds apart; for example, 50 yields ten labels
        /// for 5 over about one second.
        /// </summary>
        private IEnumerator SplitShow(Sprite _resTypeToSprite, Vector3 _sourceWorldPos, Vector3 _destWorldPos, double _amount)
        {
            _amount /= 10;
            var wait = new WaitForSeconds(0.1f);
            for (int i = 0; i < 10; i++)
            {
                Show(_resTypeToSprite, _sourceWorldPos, _destWorldPos, _amount);
                yield return wait;
            }
        }

        private void Show(Sprite _sprite, Vector3 _sourceWorldPos, Vector3 _destWorldPos, double _amount)
        {
            // Views are reused, so every visual property is reset before showing.
            var go = spritesPool.Get().GetComponent<ResourceTransferView>();
            go.transform.SetParent(coroutineHost.transform);
            go.transform.localRotation = Quaternion.identity;
            go.SpriteRenderer.sprite = _sprite;
            go.SpriteRenderer.sortingOrder = 8;
            go.Text.text = _amount.ToIdleNum();
            go.transform.localScale = Vector3.one * 0.4f;
            go.transform.position = _sourceWorldPos + new Vector3(0, 0, 0);
            go.gameObject.SetActive(true);
            // The shrink starts after one second, as the final drop onto the destination begins.
            go.transform.DOScale(Vector3.zero, 0.2f).SetDelay(1);
            
            // Timeline: from 0 to 0.2 s the view pops up by one unit in y and z with an overshoot,
            // from 0.2 to 1.0 s it flies to one unit above the destination, and from 1.0 to 1.2 s
            // it drops onto it while shrinking.
            if (_sourceWorldPos == _destWorldPos)
            {
                go.transform.DOMove(go.transform.position + new Vector3(0, 1, 1), 0.2f).SetEase(Ease.OutBack);
            }
            else {
                go.transform.DOMove(go.transform.position + new Vector3(0, 1, 1), 0.2f).SetEase(Ease.OutBack);
            }

            go.transform.DOMove(_destWorldPos + new Vector3(0, 1, 0), 0.8f).SetDelay(0.2f);
            // When the last tween finishes, the view is hidden and handed back to the pool for
            // reuse.
            go.transform.DOMove(_destWorldPos, 0.2f).SetDelay(1).OnComplete((() =>
            {
                go.gameObject.SetActive(false);
                spritesPool.Return(go.gameObject);
            }));
        }

        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.ResourceTransferEvent, GroupEvent.Added);
        }
    }
}
