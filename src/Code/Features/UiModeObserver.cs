using UnityEngine;
using Entitas;

namespace Code.Features
{
	/// <summary>
	/// Shows this object only while the current interface mode shares a bit with ActiveInMode.
	/// </summary>
	public class UiModeObserver: MonoBehaviour
	{
		[EnumFlags]
		public GameUiMode.Mode ActiveInMode = GameUiMode.Mode.Normal;

		private IGroup<ViewModelEntity> uiModeGroup;
		
		public void Start()
		{
			uiModeGroup = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.GameUiMode);
			uiModeGroup.OnEntityAdded += UiModeGroupOnOnEntityAdded;
			// Applies the current mode at once, because the added event only fires on later mode
			// changes.
			CheckAndToggle(); // this isn't necessary atm, but might be if this gets synchronized with other stuff
		}

		private void OnEnable()
		{
			// OnEnable can run before Start, when the group does not exist yet.
			if (uiModeGroup != null) // issue with the setup order
			{
				CheckAndToggle();
			}
		}

		private void OnDestroy()
		{
			if (uiModeGroup != null)
			{
				uiModeGroup.OnEntityAdded -= UiModeGroupOnOnEntityAdded;
			}
		}

		private void CheckAndToggle()
		{
			// The mode is unique, so at most one entity holds it.
			var mode = uiModeGroup.GetSingleEntity();
			if (mode == null)
			{
				// sometimes happens when you start a new game and the old instance exists for a bit still
				return;
			}
			// Any shared bit counts, e.g. mode Upgrade (64) against mask Normal | Upgrade (72)
			// gives 64, so the object shows.
			gameObject.SetActive((mode.gameUiMode.Value & ActiveInMode) != 0);
		}
		private void UiModeGroupOnOnEntityAdded(IGroup<ViewModelEntity> _group, ViewModelEntity _entity, int _index, IComponent _component)
		{
			// Other components on the entity are ignored, only the mode value matters.
			var component = _component as GameUiMode;
			if (component == null)
			{
				return;
			}
			
			if ((component.Value & ActiveInMode) != 0)
			{
				gameObject.SetActive(true);
			}
			else
			{	
				gameObject.SetActive(false);
			}
		}
	}
}
