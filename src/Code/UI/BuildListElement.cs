/*
 * Renders one build or upgrade entry for the selected grid cell: a headline, a colored cost line,
 * stat rows, a next-boost progress slider and a button that issues a BuildInputCommand. A parent
 * calls OnPreShow, then SetBuildInfoEntity with a view-model entity carrying
 * SelectedGridCellBuildInfo, or with null. UpdateUI then reads that component into the text
 * fields. Stat rows are children of StatRoot: GetNextStatElement reuses or clones them in order,
 * and RefreshLayout destroys leftovers and rebuilds layout when the row count changes. The slider
 * animates with DOTween and remembers the last cell and boost level, to tell a jump to another
 * cell apart from progress on the same cell.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Code.Features;
using Code.Lib;
using Code.Tools;
using DG.Tweening;
using Entitas;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Code.UI
{
	public class BuildListElement : UiViewMonoBehaviour
	{

		public TextMeshProUGUI Headline;
		public TextMeshProUGUI Description;
		public GameObject StatRoot;
		public StatOldNewElement StatElementPrototype;
		public TextMeshProUGUI Cost;
		public Button Button;
		public Lib.RawImageScroller BlingScroller;
		public TextMeshProUGUI ButtonText;
		public TextMeshProUGUI UpgradeHeadlineText;

		public Slider NextBoostSlider;
		public TextMeshProUGUI NextBoostText;
		public Image NextBoostFlash;

		public Color MissingResourceColor;
		/// <summary>
		/// A TextMeshPro color-opening tag shared by all instances. It is built from
		/// MissingResourceColor in OnValidate or, if still empty, in OnPreShow.
		/// </summary>
		static private string s_missingResourceColorCache;

		private IGroup<ViewModelEntity> selectedGridCellBuildInfoGroup;
		private ViewModelEntity buildInfoEntity;

		/// <summary>
		/// Count acts as the "no type yet" marker that SetBuildInfoEntity compares against.
		/// </summary>
		BuildingType type = BuildingType.Count;
		SelectedGridCellBuildInfo buildInfo;

		/// <summary>
		/// The index of the next stat row to fill. UpdateUI resets it to 0, and RefreshLayout uses
		/// its final value as the number of rows in use.
		/// </summary>
		int currentStatChildIdx = 0;

		/// <summary>
		/// One builder is reused for every string. Each use first empties it with Remove(0,
		/// Length).
		/// </summary>
		private readonly StringBuilder builder = new StringBuilder(200);

        public void Start()
		{
			Button.onClick.AddListener(OnButtonClick);
		}

		public void OnValidate()
		{
			// Unity calls OnValidate in the editor when inspector values change, so the cached tag
			// follows edits to MissingResourceColor.
			BuildListElement.s_missingResourceColorCache = "<#" + MissingResourceColor.ToHexString() + ">";
		}

        public void SetBuildInfoEntity(ViewModelEntity _entity)
        {
            // Passing the same entity again does nothing, except on the first call after
            // OnPreShow, which sets firstUpdate.
            if (buildInfoEntity == _entity && !firstUpdate)
            {
                return;
            }

            firstUpdate = false;
            
            if (_entity == null)
            {
                ClearStatsDisplay();

                type = BuildingType.Count;
            }
            else if (_entity.selectedGridCellBuildInfo.Type != type)
            {
                type = _entity.selectedGridCellBuildInfo.Type;

                ClearStatsDisplay();
            }

            buildInfoEntity = _entity;

            UpdateUI(buildInfoEntity);
		}

        private void OnEnable()
        {
            // Redraws on activation with whatever entity is stored. UpdateUI handles null.
            UpdateUI(buildInfoEntity);
        }

        public override void OnPreShow()
		{
			base.OnPreShow();

		    firstUpdate = true;

            // The flash color is captured before any tween changes it, so each boost flash can
            // start again from this color.
            nextBoostFlashImageColor = NextBoostFlash.color;
		    NextBoostFlash.gameObject.SetActive(false);

			if (string.IsNullOrEmpty(BuildListElement.s_missingResourceColorCache))
			{
				BuildListElement.s_missingResourceColorCache = "<#" + MissingResourceColor.ToHexString() + ">";
			}

			// OnPostHide removes these handlers, so OnPreShow and OnPostHide must be called in
			// pairs or the handlers are added more than once.
			selectedGridCellBuildInfoGroup = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellBuildInfo);
			selectedGridCellBuildInfoGroup.OnEntityAdded += OnSelectedGridCellBuildInfoGroupOnEntityAdded;
			selectedGridCellBuildInfoGroup.OnEntityRemoved += OnSelectedGridCellBuildInfoGroupOnEntityRemoved;

			ClearStatsDisplay();
		}

        public override void OnPostHide()
		{
			base.OnPostHide();
			selectedGridCellBuildInfoGroup.OnEntityAdded -= OnSelectedGridCellBuildInfoGroupOnEntityAdded;
			selectedGridCellBuildInfoGroup.OnEntityRemoved -= OnSelectedGridCellBuildInfoGroupOnEntityRemoved;
		}

		void OnSelectedGridCellBuildInfoGroupOnEntityRemoved(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index, IComponent _component)
		{
		}

		void OnSelectedGridCellBuildInfoGroupOnEntityUpdated(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity,
			int _index, IComponent _component, IComponent _newComponent)
		{
			UpdateUI(buildInfoEntity);
		}

		private void OnSelectedGridCellBuildInfoGroupOnEntityAdded(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index, IComponent _component)
		{
			// Changes are ignored while inactive, because OnEnable redraws when the object becomes
			// active again.
			if (!gameObject.activeInHierarchy)
			{
				return;
			}

			if (_viewModelEntity == buildInfoEntity)
			{
				UpdateUI(buildInfoEntity);
			}
		}

		private void UpdateUI(ViewModelEntity _entity)
		{
			GameEntity cellEntity = Contexts.sharedInstance.GetSelectedCellEntity();
			
			// With no entity, the headline shows the selected cell's terrain or "No Selection".
			// Everything else is blanked and the button is disabled.
			if (_entity == null)
			{
				ClearStatsDisplay();

				if (cellEntity == null)
				{
					Headline.text = "No Selection";
				}
				else
				{
					// terrain is read without a has-check, so any selected cell is expected to
					// carry a Terrain component.
					Headline.text = cellEntity.terrain.Type.ToString();
				}

			    Cost.text = string.Empty;
                NextBoostText.text = string.Empty;
			    NextBoostSlider.DOKill(true);
			    NextBoostSlider.value = 0f;
			    Button.interactable = false;

                if (BlingScroller)
                {
                    BlingScroller.gameObject.SetActive(Button.interactable);
                }

                RefreshLayout();

                return;
			}

            this.buildInfo = _entity.selectedGridCellBuildInfo;
			
			builder.Remove(0, builder.Length);
			Headline.text = buildInfo.Type.ToString();

			builder.Remove(0, builder.Length);
			Cost2String(buildInfo.BuildCost, buildInfo.ResourcesAvailable, builder);
			Cost.text = builder.ToString();

		    // This must come after buildInfo is assigned, because UpdateNextBoostSlider reads that
		    // field.
		    UpdateNextBoostSlider();
            NextBoostText.text = buildInfo.NextBoostText;

			currentStatChildIdx = 0;

			builder.Remove(0, builder.Length);
			// The level row is always the first row, index 0. The other rows follow in the order
			// of the calls below.
			GetNextStatElement().SetData(buildInfo.Level, buildInfo.NextLevel, "Level:", true);

			ShowProduction(buildInfo.ProductionBoostOld, buildInfo.ProductionBoostNew);
			ShowStorage(buildInfo.StorageOld, buildInfo.StorageNew);
			ResourcePacketSize2String(buildInfo.TransferSizeOld, buildInfo.TransferSizeNew, builder, buildInfo.NextLevel);
			ShowResourceCollectors(buildInfo);

            Dictionary<BuildingType, IsBuildCommandExecutable.State> executabilityDictionary =
			        Contexts.sharedInstance.input.isBuildCommandExecutable.IsExecutable;

			// The indexer throws KeyNotFoundException if the dictionary has no entry for this
			// building type.
			IsBuildCommandExecutable.State state = executabilityDictionary[buildInfoEntity.selectedGridCellBuildInfo.Type];

			// State is tested as flags: the button is clickable if the Executable bit is set, or
			// if the state is exactly OccupiedWithOtherBuilding.
			Button.interactable = ((state & IsBuildCommandExecutable.State.Executable) != 0) ||
			                      state == IsBuildCommandExecutable.State.OccupiedWithOtherBuilding;

            // For example, an upgrade with Amount 5 gives "Upgrade x5". Amount 1, or any
            // non-upgrade, gives "Upgrade".
            if (buildInfo.IsUpgrade && buildInfo.Amount > 1)
            {
                builder.Remove(0, builder.Length);
                builder.Append("Upgrade x");
                builder.Append(buildInfo.Amount);
                ButtonText.text = builder.ToString();
            }
            else
            {
                ButtonText.text = "Upgrade";
            }

            // BlingScroller is optional. When present, it is shown only while the button is
            // clickable.
            if (BlingScroller)
            {
                BlingScroller.gameObject.SetActive(Button.interactable);
            }

            RefreshLayout();
        }

	    private int lastNextBoostLevel;
        private float lastNextBoostValue;
	    private Color nextBoostFlashImageColor;
        private  bool firstUpdate;
        void UpdateNextBoostSlider()
	    {
            // This is the progress between the last and next boost levels. For example,
            // LastBoostLevel 10, NextBoostLevel 25 and Level 16 give 6/15 = 0.4.
            float newValue = (float) (buildInfo.Level - buildInfo.LastBoostLevel)/
                                      (float) (buildInfo.NextBoostLevel - buildInfo.LastBoostLevel);

            GridPoint2 location = buildInfo.Pos;
            // A different cell: the slider snaps to the value without animation, the flash is
            // hidden, and the level and value are recorded as the new baseline.
            if (location != lastLocation)
            {
                lastLocation = location;

                NextBoostSlider.DOKill(true);
                NextBoostSlider.value = newValue;

                NextBoostFlash.DOKill(true);

                NextBoostFlash.gameObject.SetActive(false);

                lastNextBoostLevel = buildInfo.NextBoostLevel;
                lastNextBoostValue = newValue;

            }else if (Math.Abs(newValue - lastNextBoostValue) >= Mathf.Epsilon)
            {
                lastNextBoostValue = newValue;

                // A new boost level was reached on the same cell. The slider fills to 1 in 0.25 s
                // and resets to 0, then a second tween, delayed 0.26 s so it starts after the
                // first, moves it to the new value. Meanwhile the flash scales up and fades to
                // white over 0.5 s, then hides.
                if (buildInfo.NextBoostLevel > lastNextBoostLevel)
                {
                    lastNextBoostLevel = buildInfo.NextBoostLevel;

                    NextBoostSlider.DOKill(true);

                    NextBoostSlider.DOValue(1f, 0.25f)
                        .OnComplete(() => NextBoostSlider.value = 0);

                    NextBoostSlider.DOValue(newValue, 0.25f)
                        .SetDelay(0.26f);

                    NextBoostFlash.gameObject.SetActive(true);
                    NextBoostFlash.transform.localScale = Vector3.one;
                    NextBoostFlash.color = nextBoostFlashImageColor;

                    NextBoostFlash.transform.DOScale(new Vector3(1.05f, 1.25f, 1f), 0.5f);
                    NextBoostFlash.DOColor(Color.white, 0.5f)
                        .OnComplete(() => NextBoostFlash.gameObject.SetActive(false));
                }

                else
                {
                    // Ordinary progress: DOKill(true) completes any running slider tween before a
                    // 0.5 s tween to the new value starts.
                    NextBoostSlider.DOKill(true);
                    NextBoostSlider.DOValue(newValue, 0.5f);
                }
            }
	    }

	    private GridPoint2 lastLocation;

        public void OnButtonClick()
		{
			InputContext iC = Contexts.sharedInstance.input;
			
			// Upgrades send the entry's Amount, other entries send 1. Both pass false as the third
			// argument, where the claim button passes true.
			if (buildInfo.IsUpgrade)
			{
				iC.CreateEntity().AddBuildInputCommand(buildInfoEntity.selectedGridCellBuildInfo.Type, buildInfoEntity.selectedGridCellBuildInfo.Amount, false);
			}
			else
			{
				iC.CreateEntity().AddBuildInputCommand(buildInfoEntity.selectedGridCellBuildInfo.Type, 1, false);
			}
		}

		void Cost2String(List<double> _cost, List<double> _avail, StringBuilder _builder)
		{
			// Counts the entries already written, so the four-space separator goes before every
			// entry except the first.
			int linewrapGuard = 0;
			for (int i = 0; i < _cost.Count; i++)
			{
				// Each list index is read as a ResourceType. Entries with zero or negative cost
				// are skipped, and _avail must be at least as long as _cost.
				if (_cost[i] <= 0)
				{
					continue;
				}
				
				if (linewrapGuard > 0)
				{
					_builder.Append("    ");
				}

				// For example, a cost of 100 with 40 available is written in the missing-resource
				// color. With 100 or more available it is written in white.
				if (_avail[i] < _cost[i])
				{
					_builder.Append(s_missingResourceColorCache);
				}
				else
				{
					_builder.Append("<#ffffff>");
				}

				_builder.Append(_cost[i].ToIdleNum());
				_builder.Append(Res.ResTypeToTmPro(((ResourceType)i)));
				_builder.Append("</color>");
				linewrapGuard++;
			}
		}

		void Consumption2String(List<double> _SustenanceCostOld, List<double> _cost, StringBuilder _builder, int _nextLevel)
		{
			int linewrapGuard = 0;
			for (int i = 0; i < _cost.Count; i++)
			{
				if (_cost[i] <= 0)
				{
					continue;
				}

				if (linewrapGuard > 0)
				{
					_builder.Append(", ");
				}

				if (_nextLevel > 1)
				{
					_builder.Append('-');
					_builder.Append(_SustenanceCostOld[i].ToString("N1"));
					_builder.Append(" -> ");
				}

				_builder.Append('-');
				_builder.Append(_cost[i].ToString("N1"));
				_builder.Append(' ');
				_builder.Append((ResourceType)i);
				_builder.Append("/s");
				
			    linewrapGuard++;
			}
		}

		void ClearStatsDisplay()
		{
			// The prototype may sit under StatRoot. It is moved up to StatRoot's parent and
			// deactivated first, so it is not destroyed with the rows and can still be cloned.
			if (StatElementPrototype.transform.parent == StatRoot.transform)
			{
				StatElementPrototype.transform.SetParent(StatRoot.transform.parent);
				StatElementPrototype.gameObject.SetActive(false);
			}
			StatRoot.transform.DestroyChildrenImmediate();
		    // The created-row count goes back to 0 to match the emptied root.
		    currentStatsElementCount = 0;
		}

		StatOldNewElement GetNextStatElement()
		{
			StatOldNewElement statElement = null;

			// The index is past the existing rows, so a new row is cloned and activated, because
			// the prototype itself is inactive. Its scale is set to one, since SetParent without a
			// false argument keeps the world transform.
			if (currentStatChildIdx >= StatRoot.transform.childCount)
			{
				statElement = Instantiate(StatElementPrototype);
			    statElement.gameObject.SetActive(true);
                statElement.transform.SetParent(StatRoot.transform);
				statElement.transform.localScale = Vector3.one;
				statElement.transform.SetSiblingIndex(currentStatChildIdx);
			    currentStatsElementCount++;
			}
			else
			{
				statElement = StatRoot.transform.GetChild(currentStatChildIdx).GetComponent<StatOldNewElement>();
			}

			currentStatChildIdx++;

			return statElement;
		}

	    /// <summary>
	    /// The row count at the last forced layout rebuild, used to skip rebuilds when nothing
	    /// changed.
	    /// </summary>
	    private int lastStatsElementCount;
	    private int currentStatsElementCount;

        void RefreshLayout()
        {
            // Rows beyond those filled in this pass are destroyed. The same index is destroyed
            // each time because DestroyImmediate removes the child and later ones shift down. For
            // example, with 5 rows and 3 filled, child 3 is destroyed twice.
            if (currentStatChildIdx < currentStatsElementCount)
            {
                for (int i = currentStatChildIdx; i < currentStatsElementCount; i++)
                {
                    DestroyImmediate(StatRoot.transform.GetChild(currentStatChildIdx).gameObject);
                }
                currentStatsElementCount = currentStatChildIdx;
            }

            // Layout is rebuilt only when the row count changed: first this element, then every
            // HorizontalLayoutGroup under StatRoot.
            if (lastStatsElementCount != currentStatsElementCount)
            {
                lastStatsElementCount = currentStatsElementCount;
                LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());

                HorizontalLayoutGroup[] horizontalLayoutGroups = StatRoot.transform.GetComponentsInChildren<HorizontalLayoutGroup>();

                foreach (HorizontalLayoutGroup horizontalLayoutGroup in horizontalLayoutGroups)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(horizontalLayoutGroup.GetComponent<RectTransform>());
                }
            }
        }

        void ShowProduction(List<double> _productionBoostOld, List<double> _prod)
        {
            for (int i = 0; i < _prod.Count; i++)
            {
                // Only resources with positive production get a "Production:" row.
                if (_prod[i] <= 0)
                {
                    continue;
                }
                GetNextStatElement().SetData(_productionBoostOld[i], _prod[i], "Production:", false);
            }
        }

        void ShowStorage(double _old, double _new)
        {
            // No storage row is added when both the old and new values are 0.
            if (_old == 0 && _new == 0)
            {
                return;
            }
            GetNextStatElement().SetData(_old, _new, "Storage:", false);
        }

        void ResourcePacketSize2String(double _old, double _new, StringBuilder _builder, int _nextLevel)
        {
            if (_old == 0 && _new == 0)
            {
                return;
            }

			_builder.Append("<size=+1><u>Transport Capacity</u></size><line-height=10%>\n</line-height>\n");

			// At next level 1 only the new value is written. Above 1 it reads "old -> new
			// units/s".
			if (_nextLevel > 1)
			{
				_builder.Append(_old.ToIdleNum());
				_builder.Append(" -> ");
			}

			_builder.Append(_new.ToIdleNum());

			_builder.Append(" units/s");
		}

        void ShowResourceCollectors(SelectedGridCellBuildInfo _info)
        {
            // Adds two rows, carts and cart capacity, unless both capacity values are 0.
            if (_info.TransportCapacityOld == 0 && _info.TransportCapacityNew  == 0)
            {
                return;
            }
            GetNextStatElement().SetData(_info.TransporterCountOld, _info.TransporterCountNew, "Carts:", true);
            GetNextStatElement().SetData(_info.TransportCapacityOld, _info.TransportCapacityNew, "Cart Capacity:", false);
        }
    }

}
