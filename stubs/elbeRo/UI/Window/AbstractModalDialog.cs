// Replacement for the maker's framework (elbeRo): the singleton modal dialog; shown means active and interactable, hidden means inactive.
using System;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace elbeRo.UI.Window
{
	public abstract class AbstractModalDialog<T> : MonoBehaviourSingleton<T>, IModalDialog where T : MonoBehaviour, ISingleton, IModalDialog
	{
		[SerializeField]
		private bool useBackButton = true;

		[SerializeField]
		private bool hideCurrentMenu;

		// True while hidden or hiding.
		protected bool isHiding = true;

		private Action onHide;
		private int transitionVersion;

		public event Action<IWindow> OnActivationCompleted;

		public UnityEngine.Object Object
		{
			get { return cachedGameObject; }
		}

		public bool IsHiding
		{
			get { return isHiding; }
		}

		public bool UseBackButton
		{
			get { return useBackButton; }
			set { useBackButton = value; }
		}

		// When set, the current menu is hidden once the dialog is shown and comes back when it hides.
		public virtual bool HideCurrentMenu
		{
			get { return hideCurrentMenu; }
			set { hideCurrentMenu = value; }
		}

		protected virtual void Update()
		{
		}

		// Shows the dialog; onHide runs when it is hidden again, onCompleted when the show transition has finished.
		protected virtual bool ShowInternal(Action onHide = null, Action onCompleted = null)
		{
			if (!isHiding) return false;

			isHiding = false;
			int version = ++transitionVersion;
			this.onHide = onHide;
			cachedGameObject.SetActive(true);
			UpdateData();

			WindowTransitions.Run(this, true, () =>
			{
				if (version != transitionVersion) return;
				if (HideCurrentMenu && MenuManager.Instance) MenuManager.Instance.HideCurrentMenuForDialog();
				if (onCompleted != null) onCompleted();
				if (version == transitionVersion && OnActivationCompleted != null) OnActivationCompleted(this);
			});
			return true;
		}

		// Hides the dialog; its GameObject is deactivated after the callbacks, unless one of them showed it again.
		public virtual bool Hide(Action onComplete = null)
		{
			if (isHiding) return false;

			isHiding = true;
			int version = ++transitionVersion;
			Action hidden = onHide;
			onHide = null;
			if (HideCurrentMenu && MenuManager.Instance) MenuManager.Instance.RestoreMenuHiddenByDialog();

			WindowTransitions.Run(this, false, () =>
			{
				if (version != transitionVersion) return;
				if (hidden != null) hidden();
				if (onComplete != null) onComplete();
				if (version == transitionVersion) cachedGameObject.SetActive(false);
			});
			return true;
		}

		public virtual void UpdateData()
		{
		}

		// The close button, the blocker and the back key end here: by default the dialog hides.
		protected virtual void PerformDefaultAction()
		{
			Hide();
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
