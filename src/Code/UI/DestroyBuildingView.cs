/*
 * Confirmation dialog for removing the selected cell's building or giving back its land. OnPreShow
 * loads the selected cell; SetData picks the message and which of the three buttons appear; each
 * button selects the cell, queues destroy commands at its position and closes the dialog.
 */
using Code.Features;
using Code.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
    public class DestroyBuildingView : UiViewMonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI messageText;

        [SerializeField]
        private Button okBuilding;

        [SerializeField]
        private Button okLandAndBuilding;

        [SerializeField]
        private Button okLand;
        
        private GameEntity targetCell;

        public void Awake()
        {
            okBuilding.onClick.AddListener(OnClickBuildingOrLand);
            okLand.onClick.AddListener(OnClickBuildingOrLand);
            okLandAndBuilding.onClick.AddListener(OnClickLandAndBuilding);
        }
        
        public override void OnPreShow()
        {
            base.OnPreShow();
            SetData(Contexts.sharedInstance.GetSelectedCellEntity());
        }

        public override void OnPostShow()
        {
            base.OnPostShow();
        }

        public void SetData(GameEntity _targetCell)
        {
            if (_targetCell == null)
            {
                return;
            }
            // A cell without a level shows level 0.
            int level = _targetCell.hasLevel ? _targetCell.level.Data : 0;
            targetCell = _targetCell;
            
            // Only a real, non-permanent building offers the building buttons; every other cell
            // offers only giving back the land.
            if (_targetCell.hasBuilding && _targetCell.building.Data != BuildingType.None && !GameRules.IsPermanentMapBuilding(_targetCell.building.Data))
            {
                okLandAndBuilding.gameObject.SetActive(true);
                okBuilding.gameObject.SetActive(true);
                okLand.gameObject.SetActive(false);
                messageText.text = string.Format("Remove <color=\"green\">{0} Level {1}</color>?", _targetCell.building.Data.ToString(), level);
            }
            else
            {
                messageText.text = string.Format("Give back <color=\"green\">{0}</color>?", _targetCell.terrain.Type.ToString());
                
                okLandAndBuilding.gameObject.SetActive(false);
                okBuilding.gameObject.SetActive(false);
                okLand.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Shared by the building-only and land-only buttons: selects the cell, then queues one
        /// destroy command at its position.
        /// </summary>
        void OnClickBuildingOrLand()
        {
            Contexts.sharedInstance.input.ReplaceSelectedGridCell(targetCell.GetCellPosition());
            InputEntity entity = Contexts.sharedInstance.input.CreateEntity();
            entity.AddPosition(targetCell.position.Pos);
            entity.isDestroyBuildingInputCommand = true;
            Hide();
        }
        
        void OnClickLandAndBuilding()
        {
            Contexts.sharedInstance.input.ReplaceSelectedGridCell(targetCell.GetCellPosition());
            InputEntity entity = Contexts.sharedInstance.input.CreateEntity();
            entity.AddPosition(targetCell.position.Pos);
            entity.isDestroyBuildingInputCommand = true;

            // A second identical command follows, so two destroy requests are queued for the same
            // position.
            entity = Contexts.sharedInstance.input.CreateEntity();
            entity.AddPosition(targetCell.position.Pos);
            entity.isDestroyBuildingInputCommand = true;
            Hide();
        }


    }
}
