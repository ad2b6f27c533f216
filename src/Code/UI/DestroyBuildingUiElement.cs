/*
 * One row describing the building on the selected cell that can be destroyed: its name,
 * description, spent resources and production, plus a button that queues a destroy command. The
 * caller supplies the data through SetDestroyInfoEntity; while shown, the row redraws when
 * entities are added to or updated in a view-model group.
 */
using System.Text;
using Code.Features;
using Code.Tools;
using TMPro;
using UnityEngine.UI;

namespace Code.UI
{
    public class DestroyBuildingUiElement : UiViewMonoBehaviour
    {
        public TextMeshProUGUI Headline;
        public TextMeshProUGUI Description;
        public TextMeshProUGUI Production;
        public TextMeshProUGUI Cost;
        public Button Button;
        public TextMeshProUGUI ButtonText;
        
        private Entitas.IGroup<ViewModelEntity> selectedGridCellDestroyInfoGroup;
        private SelectedGridCellDestroyInfo destroyInfo;
        
        /// <summary>
        /// Reused for every text section and emptied before each one.
        /// </summary>
        private readonly StringBuilder builder = new StringBuilder(200);

        public void Start()
        {
            Button.onClick.AddListener(OnButtonClick);
        }

        public void OnValidate()
        {
        }

        /// <summary>
        /// Stores the data and redraws at once; later group events redraw from this stored value,
        /// not from the event's entity.
        /// </summary>
        public void SetDestroyInfoEntity(SelectedGridCellDestroyInfo _entity)
        {
            destroyInfo = _entity;
            UpdateUi();
        }

        public override void OnPreShow()
        {
            base.OnPreShow();

            // Subscribed only between OnPreShow and OnPostHide.
            selectedGridCellDestroyInfoGroup =
                Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellBuildInfo);
            selectedGridCellDestroyInfoGroup.OnEntityAdded += OnSelectedGridCellDestroyInfoGroupOnEntityAdded;
            selectedGridCellDestroyInfoGroup.OnEntityUpdated += OnSelectedGridCellDestroyInfoGroupOnEntityUpdated;
            selectedGridCellDestroyInfoGroup.OnEntityRemoved += OnSelectedGridCellDestroyInfoGroupOnEntityRemoved;
        }

        public override void OnPostHide()
        {
            base.OnPostHide();

            selectedGridCellDestroyInfoGroup.OnEntityAdded -= OnSelectedGridCellDestroyInfoGroupOnEntityAdded;
            selectedGridCellDestroyInfoGroup.OnEntityUpdated -= OnSelectedGridCellDestroyInfoGroupOnEntityUpdated;
            selectedGridCellDestroyInfoGroup.OnEntityRemoved -= OnSelectedGridCellDestroyInfoGroupOnEntityRemoved;
        }

        private void OnSelectedGridCellDestroyInfoGroupOnEntityRemoved(Entitas.IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index,
            Entitas.IComponent _component)
        {
        }

        private void OnSelectedGridCellDestroyInfoGroupOnEntityUpdated(Entitas.IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index,
            Entitas.IComponent _previousComponent, Entitas.IComponent _newComponent)
        {
            UpdateUi();
        }

        private void OnSelectedGridCellDestroyInfoGroupOnEntityAdded(Entitas.IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index,
            Entitas.IComponent _component)
        {
            UpdateUi();
        }

        private void UpdateUi()
        {
            var _info = destroyInfo;
            builder.Remove(0, builder.Length);
            
            Headline.text = _info.Type.ToString();
            
            if (BuildingDesc.Description.ContainsKey(_info.Type))
            {
                Description.text = BuildingDesc.Description[_info.Type];
            }
            else
            {
                Description.text = string.Empty;                
            }
            
            // The button's state reflects the input flag only at the moment of this redraw.
            bool currentlyDestroyable = Contexts.sharedInstance.input.isIsDestroyCommandExecutable;
            builder.Remove(0, builder.Length);
            Cost2String(_info.ResourcesSpent, builder);
            Cost.text = builder.ToString();
            
            builder.Remove(0, builder.Length);
            Production2String(_info.ProductionBoostOld, builder);
            Production.text = builder.ToString();
            
            // Production is hidden when no resource has a positive production value.
            Production.gameObject.SetActive(!string.IsNullOrEmpty(Production.text));
            
            Button.interactable = currentlyDestroyable;
        }

        public void OnButtonClick()
        {
            GameEntity selectedCell = Contexts.sharedInstance.GetSelectedCellEntity();
            // With no selected cell no command is created.
            if (selectedCell == null) return;
            InputEntity input = Contexts.sharedInstance.input.CreateEntity();
            input.isDestroyBuildingInputCommand = true;
            input.AddPosition(selectedCell.position.Pos);
        }

        /// <summary>
        /// List index i is read as ResourceType i; values not above zero are skipped. Example: [0,
        /// 12.5, 3] gives "12.5" with the name of ResourceType 1, a newline, then "3.0" with the
        /// name of ResourceType 2.
        /// </summary>
        private void Cost2String(System.Collections.Generic.List<double> _cost, StringBuilder _builder)
        {
            int resourceCounter = 0;
            for (int i = 0; i < _cost.Count; i++)
            {
                if (!(_cost[i] > 0))
                    continue;
                if (resourceCounter > 0)
                {
                    _builder.Append("\n");
                }
                
                _builder.Append(_cost[i].ToString("N1"));
                _builder.Append(' ');
                _builder.Append((ResourceType)i);  
                resourceCounter++;
            }
        }
        
        private void Production2String(System.Collections.Generic.List<double> _prod, StringBuilder _builder)
        {
            int resourceCounter = 0;
            for (int i = 0; i < _prod.Count; i++)
            {
                if (!(_prod[i] > 0))
                    continue;
                if (resourceCounter > 0)
                {
                    _builder.Append(", ");
                }
                else
                {
                    // The heading is written once, before the first positive entry; later entries
                    // are separated by commas.
                    _builder.Append("<size=+1><u>Produces</u></size><line-height=40%>\n</line-height>\n");
                }

                // Each entry is wrapped in TextMeshPro strikethrough tags.
                _builder.Append("<s>");
                _builder.Append(_prod[i].ToString("N1"));
                _builder.Append(' ');

                _builder.Append((ResourceType) i);
                _builder.Append("/s");
                _builder.Append("</s>");
                resourceCounter++;
            }
        }
        
        
    }
    
}
