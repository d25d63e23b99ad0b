/*
 * Base for modal dialogs that wires a close button and a background blocker to the default action,
 * keeps input disabled while showing or hiding, and defers data refreshes to the next frame.
 * UpdateData only raises a flag, and the following Update runs the subclass's UpdateDataInternal
 * once, so several requests in one frame cost one refresh. Escape or the Cancel button replays a
 * click on the close button, or on the blocker if there is no close button.
 */
using System;
using UnityEngine;

using elbeRo.UI.UGUI;
using elbeRo.UI.Window;


namespace HorseHotel.UI.Dialogs
{
	public abstract class AbstractDialog<T> : AbstractModalDialog<T> where T : MonoBehaviour, elbeRo.Singleton.ISingleton, IModalDialog
	{
		#region Variables
		[SerializeField]
		[Tooltip("The background, if a widget component is attached it will fade in and out\nif a box collider is attached it will close the dialog when being  clicked")]
		GameObject blocker;

		[SerializeField]
		protected GameObject closeButton;

		bool updateData;
		#endregion Variables



		#region AbstractDialog<T> Overrides
		protected override void OnAwake()
		{
			base.OnAwake();

			if (closeButton)
			{
				UGUIEventListener.Get(closeButton).onPointerClick += HandleCloseButtonClickedEvent;
			}

			if (blocker)
			{
				UGUIEventListener.Get(blocker).onPointerClick += HandleBlockerClickedEvent;
			}

			// Dialogs start inactive until they are shown.
			cachedGameObject.SetActive(false);
		}



		protected override void Update()
		{
			if (updateData)
			{
				// Cleared before the refresh, so a request made during UpdateDataInternal causes
				// another refresh on the next frame.
				updateData = false;
				UpdateDataInternal();
			}

			if (UnityEngine.Input.GetKeyUp(KeyCode.Escape) || UnityEngine.Input.GetButtonUp("Cancel"))
			{
				if (UseBackButton)
				{
					HandleEscapeEvent();
				}
			}
		}



		protected override bool ShowInternal(Action onHide = null, Action onCompleted = null)
		{
			SetInteractable(false);

			// Interactivity comes back in the base class's completion callback, just before the
			// caller's onCompleted runs.
			return base.ShowInternal(onHide, () =>
			{
				SetInteractable(true);
				if (onCompleted != null)
				{
					onCompleted();
				}
			});
		}



		public override bool Hide(Action onComplete = null)
		{
			// Just disable the interactivity and let the window code handle visibility so the dialog isn't deactivated.
			SetInteractable(false);

			return base.Hide(onComplete);
		}



		public sealed override void UpdateData()
		{
			updateData = true;
		}
		#endregion AbstractDialog<T> Overrides



		#region Methods
		protected abstract void UpdateDataInternal();



		protected virtual void HandleBlockerClickedEvent(GameObject go)
		{
			PerformDefaultAction();
		}



		protected virtual void HandleCloseButtonClickedEvent(GameObject go)
		{
			PerformDefaultAction();
		}



		/// <summary>
		/// Goes through the listener rather than calling PerformDefaultAction, so subclass
		/// overrides of the click handlers also apply to escape.
		/// </summary>
		protected virtual void HandleEscapeEvent()
		{
			if (closeButton)
			{
				UGUIEventListener.Get(closeButton).OnPointerClick(null);
			}
			else if (blocker)
			{
				UGUIEventListener.Get(blocker).OnPointerClick(null);
			}
		}
		#endregion Methods
	}
}
