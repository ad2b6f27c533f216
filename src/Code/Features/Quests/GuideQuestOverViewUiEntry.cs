/*
 * Renders one guide quest as a row in the overview list, with description, progress, reward and a
 * collect button. SetQuest moves the added and replaced listeners to the new entity and redraws.
 * After that, any component change on the entity redraws the whole row through UpdateData.
 * Pressing collect on a Finished quest sets it to Collect, which CollectQuestRewardsSystem pays
 * out.
 */
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features.Quests
{
	public class GuideQuestOverViewUiEntry : MonoBehaviour
	{
		[SerializeField] private Button collectButton;
		[SerializeField] private Scrollbar scrollBar;
		[SerializeField] private TextMeshProUGUI progressText;
		[SerializeField] private TextMeshProUGUI description;
		[SerializeField] private TextMeshProUGUI rewardText;
		private EntityComponentChanged methodCache;
		private EntityComponentReplaced methodCache2;

		private QuestEntity quest;

		void Awake()
		{
			methodCache = QuestOnOnComponentAdded;
			methodCache2 = QuestOnOnComponentReplaced;
			collectButton.onClick.AddListener(CollectButtonClicked);
		}

		void OnEnable()
		{
			// Redraws whenever the row becomes active, including when the list view reactivates a
			// pooled row.
			UpdateData();
		}

		public void SetQuest(QuestEntity _quest)
		{
			if (_quest == this.quest) return;
			if (this.quest != null)
			{
				this.quest.OnComponentAdded -= QuestOnOnComponentAdded;
				this.quest.OnComponentReplaced -= QuestOnOnComponentReplaced;
			}
			this.quest = _quest;
			if (this.quest != null)
			{
				this.quest.OnComponentAdded += QuestOnOnComponentAdded;
				this.quest.OnComponentReplaced += QuestOnOnComponentReplaced;
			}
			UpdateData();
		}



		private void CollectButtonClicked()
		{
			if (quest != null)
			{
				if (quest.hasState && quest.state.Value == State.States.Finished)
				{
					quest.ReplaceState(State.States.Collect);
				}
			}
		}

		private void QuestOnOnComponentReplaced(IEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent)
		{
			UpdateData();
		}

		private void QuestOnOnComponentAdded(IEntity _entity, int _index, IComponent _component)
		{
			UpdateData();
		}

		private void UpdateData()
		{
			if (this.quest == null)
			{
				return;
			}


            // The button is clickable only for Finished quests, and CollectButtonClicked repeats
            // that check before changing state.
            collectButton.interactable = quest.state.Value == State.States.Finished;

			if (quest.state.Value == State.States.Active || quest.state.Value == State.States.Finished)
			{
				description.text = string.IsNullOrEmpty(quest.description.Long) ? quest.description.Short : quest.description.Long;
			}
			else if (quest.state.Value == State.States.Available)
			{
				// Available quests are shown as unknown, with no bar and no reward, and the rest
				// of the row is skipped.
				description.text = "????";
				scrollBar.gameObject.SetActive(false);
				rewardText.text = "?";
				return;
			}


			if (!quest.hasProgress)
			{
				scrollBar.gameObject.SetActive(false);
			}
			else
			{
				Progress progress = quest.progress;
				scrollBar.gameObject.SetActive(true);
				// Example: Value 30 and MaxValue 120 give a bar size of 0.25. IsIdleNum decides
				// whether both numbers are formatted with ToIdleNum.
				scrollBar.size = (float)progress.Value / (float)progress.MaxValue;
				if (!progress.IsIdleNum)
				{
					progressText.text = $"{progress.Value} / {progress.MaxValue}";
				}
				else
				{
					progressText.text = $"{progress.Value.ToIdleNum()} / {progress.MaxValue.ToIdleNum()}";
				}
			}

			if (!quest.hasReward)
			{
				rewardText.text = $"Finish";
			}
			else
			{
				Reward reward = quest.reward;
				// Premium takes precedence. Otherwise only the first resource with a positive
				// amount is shown, its index cast to ResourceType, and with no positive amount the
				// text reads Finish. With Premium 0 and no Resources list, the old text is left in
				// place.
				if (reward.Premium > 0)
				{
					rewardText.text = $"{reward.Premium} <sprite=name=\"premium\">";
				}
				else if (reward.Resources != null)
				{
					string rewardString = "Finish";
					int index = reward.Resources.FindIndex(a => a > 0);
					if (index >= 0)
					{
						rewardString = $"{reward.Resources[index].ToIdleNum()} {Res.ResTypeToTmPro((ResourceType)index)}";
					}
					rewardText.text = rewardString;
				}
			}
		}
	}

}
