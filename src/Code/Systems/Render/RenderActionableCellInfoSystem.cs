/*
 * Highlights terrain render cells the player can act on, and tracks which view-model entities it
 * has given a View. When ActionableCellInfo is added, the cell at its position is highlighted if
 * build, settle or upgrade is possible; on a first highlight the entity gets a View pointing at
 * that cell's GameObject. When the info is removed, the View is removed too. A group handler then
 * clears the cell's highlight and forgets the entity.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Render {
    public class RenderActionableCellInfoSystem : ReactiveSystem<ViewModelEntity>,IInitializeSystem,ITearDownSystem{
    	readonly Contexts contexts;
    	GameObject root;
	    IGroup<ViewModelEntity> views;
	    public RenderActionableCellInfoSystem(Contexts _contexts) : base(_contexts.viewModel) {
	    	contexts = _contexts;
	    }

	    protected override bool Filter(ViewModelEntity _entity) {
		    return true;
	    }


	    public void Initialize() {
		    root = new GameObject("ActionIcons");
		    // The tracking set is created here, so Initialize must run before Execute.
		    myEntities =new HashSet<Entity>();
		    views = contexts.viewModel.GetGroup(ViewModelMatcher.View);
		    // Highlight cleanup hangs on View removal from the group, so it runs however the View
		    // comes to be removed.
		    views.OnEntityRemoved += ViewsOnOnEntityRemoved;
	    }

	    public void TearDown() {
		    if (root) {
			    GameObject.Destroy(root);
		    }
	    }
	    
	    HashSet<Entity> myEntities;
	    protected override void Execute(List<ViewModelEntity> _entities) {
		    foreach (var entity in _entities) {
			    if (entity.hasActionableCellInfo) {
				    var cellInfo = entity.actionableCellInfo;
				    var renderEntity = contexts.render.terrainRenderGrid.Grid[cellInfo.CellPos];
				    renderEntity.Highlight = cellInfo.CanBuild || cellInfo.CanSettle || cellInfo.CanUpgrade;
				    // Only untracked entities receive a View; an entity already tracked keeps its
				    // existing one.
				    if (renderEntity.Highlight && !myEntities.Contains(entity)) {
					    entity.AddView(renderEntity.gameObject);
					    myEntities.Add(entity);
				    }

			    } else {
				    // Removing the View here triggers ViewsOnOnEntityRemoved, which clears the
				    // highlight.
				    RemoveView(entity);
			    }
		    }
	    }

	    
	    void RemoveView(ViewModelEntity _entity) {
		    if (_entity.hasView) {
			    _entity.RemoveView();
		    }
	    }

	    void ViewsOnOnEntityRemoved(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index, IComponent _component) {
		    if (myEntities.Contains(_viewModelEntity)) {
			    // The removed View component is passed in, so its GameObject is still reachable
			    // after removal.
			    ReturnSpriteFromView(_component as View);
			    myEntities.Remove(_viewModelEntity);
		    }
	    }

	    void ReturnSpriteFromView(View _v) {
		    _v.Go.GetComponent<HexCell3D>().Highlight = false;
	    }
	    

	    protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context) {
		    return _context.CreateCollector(ViewModelMatcher.ActionableCellInfo.AddedOrRemoved());
	    }
    }
}
