using System;
using UnityEngine;
using UnityEngine.UI;

using elbeRo.Localization;
using elbeRo.UI.UGUI;


namespace HorseHotel.UI.Dialogs
{
	/// <summary>
	/// A message box with a headline, a text and a yes button, plus a no button when asked for.
	/// Yes hides the dialog and then runs the yes action; no, the close button and the blocker only
	/// hide it.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Dialogs/UI: Message Box Yes No Dialog")]
	public sealed class UIMessageBoxYesNoDialog : AbstractDialog<UIMessageBoxYesNoDialog>
	{
		#region Nested Types
		public enum MessageBoxButtons
		{
			Yes,
			YesNo
		}
		#endregion Nested Types



		#region Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Text")]
		Text headlineText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text messageText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Buttons")]
		GameObject yesButton;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		GameObject noButton;

		string headlineKey;
		string messageKey;
		MessageBoxButtons buttons;
		Action onYes;
		#endregion Variables



		#region AbstractDialog<UIMessageBoxYesNoDialog> Overrides
		protected override void OnAwake()
		{
			base.OnAwake();

			UGUIEventListener.Get(yesButton).onPointerClick += HandleYesButtonClickEvent;
			UGUIEventListener.Get(noButton).onPointerClick += HandleNoButtonClickEvent;
		}



		protected override void UpdateDataInternal()
		{
			headlineText.text = string.IsNullOrEmpty(headlineKey) ? string.Empty : Localizer.Get(headlineKey);
			messageText.text = string.IsNullOrEmpty(messageKey) ? string.Empty : Localizer.Get(messageKey);

			noButton.SetActive(buttons == MessageBoxButtons.YesNo);
		}
		#endregion AbstractDialog<UIMessageBoxYesNoDialog> Overrides



		#region Methods
		public void Show(string headlineKey, string messageKey, MessageBoxButtons buttons, Action onYes)
		{
			this.headlineKey = headlineKey;
			this.messageKey = messageKey;
			this.buttons = buttons;
			this.onYes = onYes;

			ShowInternal();
		}



		void HandleYesButtonClickEvent(GameObject go)
		{
			// A second click while hiding would run the action twice.
			if (IsHiding)
			{
				return;
			}

			Action action = onYes;
			onYes = null;

			Hide(() =>
			{
				if (action != null)
				{
					action();
				}
			});
		}



		void HandleNoButtonClickEvent(GameObject go)
		{
			PerformDefaultAction();
		}
		#endregion Methods
	}
}
