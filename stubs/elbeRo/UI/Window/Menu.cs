// Replacement for the maker's framework (elbeRo): a menu, one screen under the MenuManager, activated and deactivated with its transitions.
using System;
using elbeRo.General;
using elbeRo.UI.UGUI;

namespace elbeRo.UI.Window
{
	public class Menu : CachedMonoBehaviour, IWindow
	{
		private int transitionVersion;

		public event Action<IWindow> OnActivationCompleted;

		public UnityEngine.Object Object
		{
			get { return cachedGameObject; }
		}

		public bool IsInTransition { get; private set; }

		public virtual void Activate(Action onComplete = null)
		{
			int version = ++transitionVersion;
			IsInTransition = true;
			cachedGameObject.SetActive(true);
			WindowTransitions.Run(this, true, () =>
			{
				if (version != transitionVersion) return;
				IsInTransition = false;
				if (onComplete != null) onComplete();
				if (OnActivationCompleted != null) OnActivationCompleted(this);
			});
		}

		public virtual void Deactivate(Action onComplete = null)
		{
			int version = ++transitionVersion;
			IsInTransition = true;
			WindowTransitions.Run(this, false, () =>
			{
				if (version != transitionVersion) return;
				IsInTransition = false;
				cachedGameObject.SetActive(false);
				if (onComplete != null) onComplete();
			});
		}

		// Deactivates without transitions; a pending activation or deactivation is dropped.
		public void DeactivateImmediately()
		{
			transitionVersion++;
			IsInTransition = false;
			cachedGameObject.SetActive(false);
		}

		public void SetInteractable(bool interactable)
		{
			foreach (UGUIEventListener listener in GetComponentsInChildren<UGUIEventListener>(true))
			{
				listener.Interactable = interactable;
			}
		}
	}
}
