/*
 * Confirmation dialog for replacing the building on a cell. SetData fills the message and
 * remembers the cell and the new type, and the OK button sends a replacing build command and
 * reopens the global build list.
 */
using Code.Tools;
using DG.Tweening;
using Gamelogic.Extensions;
using TMPro;
using UnityEngine.UI;

namespace Code.Features
{
    using Code.Lib;
    using Code.UI;
    using UnityEngine;

    public class ReallyReplaceExistingBuildingView : UiViewMonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI messageText;
        [SerializeField] private Button ok;
        private GameEntity targetCell;
        private BuildingType buildingType;

        public void Awake()
        {
            ok.onClick.AddListener(OnClick);
        }

        public override void OnPreShow()
        {
            base.OnPreShow();
            // Starts at zero scale so OnPostShow can pop it in with an overshooting scale tween.
            transform.localScale = Vector3.zero;
        }

        public override void OnPostShow()
        {
            base.OnPostShow();

            transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
        }

        public void SetData(GameEntity _targetCell, BuildingType _new)
        {
            // Cells without a Level component count as level 0, which drops the level text from
            // both names.
            int level = _targetCell.hasLevel ? _targetCell.level.Data : 0;
            buildingType = _new;
            targetCell = _targetCell;
            if (level > 0)
            {
                messageText.text =
                    $"Replace <color=\"green\">{_targetCell.building.Data.ToString()} Level {level}</color> with <color=\"green\">{buildingType.ToString()} Level 1</color>?";
            }
            else
            {
                messageText.text =
                    $"Replace <color=\"green\">{_targetCell.building.Data.ToString()}</color> with <color=\"green\">{buildingType.ToString()}</color>?";
            }
        }

        private void OnClick()
        {
            // Makes the stored cell the selected grid cell before the build command is queued.
            // targetCell is set only by SetData, so SetData must run before a click.
            Contexts.sharedInstance.input.ReplaceSelectedGridCell(targetCell.GetCellPosition());
            // Sends the same command as the build list's button, but with the last argument true.
            Contexts.sharedInstance.input.CreateEntity().AddBuildInputCommand(buildingType, 1, true);
            Singleton<UiController>.Instance.ShowGlobalBuildListView();
        }
    }
}
