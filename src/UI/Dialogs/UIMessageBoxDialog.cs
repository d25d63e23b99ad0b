using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using elbeRo.Localization;
using elbeRo.Pooling;
using elbeRo.UI.UGUI;


namespace HorseHotel.UI.Dialogs
{
	/// <summary>
	/// A message box with a headline, a text and one button per ButtonCallback. A button hides the
	/// dialog and then runs its action; closing the dialog runs none.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Dialogs/UI: Message Box Dialog")]
	public sealed class UIMessageBoxDialog : AbstractDialog<UIMessageBoxDialog>
	{
		#region Nested Types
		/// <summary>
		/// A button of the message box: its label's loca key and the action run after the dialog
		/// has hidden (may be null).
		/// </summary>
		public sealed class ButtonCallback
		{
			public ButtonCallback(string locaKey, Action callback)
			{
				LocaKey = locaKey;
				Callback = callback;
			}

			public string LocaKey { get; private set; }

			public Action Callback { get; private set; }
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
		[Tooltip("The button's label; it is copied once per button and the copy receives the clicks")]
		Text buttonTemplate;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Transform buttonContainer;

		string headlineKey;
		string textKey;
		ButtonCallback[] buttonCallbacks;

		readonly List<GameObject> spawnedButtons = new List<GameObject>();
		#endregion Variables



		#region AbstractDialog<UIMessageBoxDialog> Overrides
		protected override void OnAwake()
		{
			base.OnAwake();

			// The template only serves as the original of the spawned buttons.
			buttonTemplate.gameObject.SetActive(false);
		}



		protected override void UpdateDataInternal()
		{
			headlineText.text = string.IsNullOrEmpty(headlineKey) ? string.Empty : Localizer.Get(headlineKey);
			messageText.text = string.IsNullOrEmpty(textKey) ? string.Empty : Localizer.Get(textKey);

			for (int i = 0; i < spawnedButtons.Count; i++)
			{
				spawnedButtons[i].GetComponent<Text>().text = Localizer.Get(buttonCallbacks[i].LocaKey);
			}
		}
		#endregion AbstractDialog<UIMessageBoxDialog> Overrides



		#region Methods
		/// <summary>
		/// Buttons are laid out in the order given; with none, only the close button and the blocker
		/// close the dialog.
		/// </summary>
		public void Show(string headlineKey, string textKey, params ButtonCallback[] buttons)
		{
			this.headlineKey = headlineKey;
			this.textKey = textKey;
			this.buttonCallbacks = buttons ?? new ButtonCallback[0];

			// The buttons are spawned before the dialog shows, so they stay blocked with the rest of
			// it until the show transition completes.
			ClearButtons();

			for (int i = 0; i < buttonCallbacks.Length; i++)
			{
				ButtonCallback buttonCallback = buttonCallbacks[i];
				GameObject button = GameObjectPool.Instantiate(buttonTemplate.gameObject, buttonContainer);

				button.name = buttonCallback.LocaKey;
				UGUIEventListener.Get(button).onPointerClick = go => HandleButtonClickEvent(buttonCallback);
				button.SetActive(true);

				spawnedButtons.Add(button);
			}

			// The buttons of the last message are taken back when it hides.
			ShowInternal(ClearButtons);
		}



		void ClearButtons()
		{
			for (int i = 0; i < spawnedButtons.Count; i++)
			{
				GameObjectPool.ReturnToPool(spawnedButtons[i]);
			}

			spawnedButtons.Clear();
		}



		void HandleButtonClickEvent(ButtonCallback buttonCallback)
		{
			// A second click while hiding would run a second action.
			if (IsHiding)
			{
				return;
			}

			Hide(() =>
			{
				if (buttonCallback.Callback != null)
				{
					buttonCallback.Callback();
				}
			});
		}
		#endregion Methods
	}
}
