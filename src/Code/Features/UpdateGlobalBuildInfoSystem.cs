/*
 * Keeps the GlobalBuildInfo list of building types current, rebuilding it only while
 * GlobalBuildInfoRequired is set and a relevant change has raised the dirty flag. Initialize hooks
 * group events that set the flag: resources, content lock state or the required flag being added,
 * or a building changing its type. Entry objects are recycled through a pool between rebuilds.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;

namespace Code.Features
{
    public class UpdateGlobalBuildInfoSystem : IExecuteSystem, IInitializeSystem
    {
        readonly Contexts contexts;

        IGroup<ViewModelEntity> buildInfoGroup;
        ObjectPool<GlobalBuildInfo.Entry> entryPool;
        /// <summary>
        /// The flag is set by the group handlers and once by Initialize, so the first frame with
        /// the required flag triggers a rebuild.
        /// </summary>
        bool isDirty;

        public UpdateGlobalBuildInfoSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            var resourcesGroup = contexts.viewModel.GetGroup(ViewModelMatcher.TotalAvailableResources);
            resourcesGroup.OnEntityAdded += (_group, _entity, _index, _component) => SetDirty();

            var lockStateGroup = contexts.gameMetaState.GetGroup(GameMetaStateMatcher.ContentLockState);
            lockStateGroup.OnEntityAdded += (_group, _entity, _index, _component) => SetDirty();

            var requiredGroup = contexts.viewModel.GetGroup(ViewModelMatcher.GlobalBuildInfoRequired);
            requiredGroup.OnEntityAdded += (_group, _entity, _index, _component) => SetDirty();

            var buildingGroup = contexts.game.GetGroup(GameMatcher.Building);
            // Only a change of building type marks the list dirty; a replacement of Building with
            // the same Data is ignored.
            buildingGroup.OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) =>
            {
                var oldBuilding = _component as Building;
                var newBuilding = _newComponent as Building;
                if (oldBuilding != null && newBuilding != null && oldBuilding.Data != newBuilding.Data)
                {
                    SetDirty();
                }
            };

            buildInfoGroup = contexts.viewModel.GetGroup(ViewModelMatcher.GlobalBuildInfo);
            entryPool = new ObjectPool<GlobalBuildInfo.Entry>(() => new GlobalBuildInfo.Entry(), null);
            SetDirty();
        }

        public void Execute()
        {
            if (isDirty && contexts.viewModel.isGlobalBuildInfoRequired)
            {
                PerformUpdate();
                isDirty = false;
            }
        }

        void SetDirty()
        {
            isDirty = true;
        }

        void PerformUpdate()
        {
            // Both the lock table and the resource totals are needed to build the entries.
            if (!contexts.gameMetaState.hasContentLockState || !contexts.viewModel.hasTotalAvailableResources) return;

            var lockState = contexts.gameMetaState.contentLockState;
            GlobalBuildInfo buildInfo;
            var entity = PrepareEntity(out buildInfo);
            var availableResources = contexts.viewModel.totalAvailableResources.Amount;

            int index = 0;
            // Types missing from the lock table or marked Hidden get no entry, and Index counts
            // only the entries added. Example: with types A, B and C where B is hidden, A gets
            // Index 0 and C gets Index 1.
            foreach (var type in BuildingTypeIter.Types)
            {
                if (!lockState.LockState.ContainsKey(type)) continue;

                var contentLock = lockState.LockState[type];
                if (contentLock == ContentLock.Hidden) continue;

                var entry = entryPool.Get();
                buildInfo.BuildInfos.Add(entry);
                entry.LockState = contentLock;
                entry.Type = type;
                // Pooled entries keep their Cost list, so only new entries need one created; the
                // list is then cleared and refilled.
                if (entry.Cost == null)
                {
                    entry.Cost = ResourceTools.CreateResourceList();
                }
                entry.Cost.Clear();
                entry.Cost.AddRange(BalanceTools.BuildCost(type, 1, 1, contexts));
                entry.EnoughResources = EconomyUtils.CanPayCostWithRes(entry.Cost, availableResources);
                entry.Index = index++;
            }

            entity.ReplaceGlobalBuildInfo(buildInfo);
        }

        ViewModelEntity PrepareEntity(out GlobalBuildInfo _component)
        {
            // A missing singleton is created with a null BuildInfos, which the else branch
            // replaces with an empty list.
            var entity = buildInfoGroup.GetSingleEntity() ?? contexts.viewModel.SetGlobalBuildInfo(null);
            _component = entity.globalBuildInfo;
            if (_component.BuildInfos != null)
            {
                // The previous entries go back to the pool before the list is emptied, so the next
                // fill reuses them.
                foreach (var entry in _component.BuildInfos)
                {
                    entryPool.Push(entry);
                }
                _component.BuildInfos.Clear();
            }
            else
            {
                _component.BuildInfos = new List<GlobalBuildInfo.Entry>(14);
            }
            return entity;
        }
    }
}
