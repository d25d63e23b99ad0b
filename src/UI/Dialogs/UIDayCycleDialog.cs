using System;
using UnityEngine;
using UnityEngine.UI;

using elbeRo.EventSystems;
using elbeRo.Localization;
using elbeRo.Singleton;
using HorseHotel.Events.Player;
using HorseHotel.GameLogic.Player;


namespace HorseHotel.UI.Dialogs
{
	/// <summary>
	/// The night between two days: covers the screen and shows the day count, which follows the
	/// record while the dialog is up. The game shows and hides it; the player cannot close it.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Dialogs/UI: Day Cycle Dialog")]
	public sealed class UIDayCycleDialog : AbstractDialog<UIDayCycleDialog>
	{
		#region Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text dayText;
		#endregion Variables



		#region AbstractDialog<UIDayCycleDialog> Overrides
		protected override void OnEnable()
		{
			base.OnEnable();

			AbstractSingleton<EventSystem>.Instance.AddListener<PlayerRecordEvent>(HandlePlayerRecordEvent);
		}



		void OnDisable()
		{
			AbstractSingleton<EventSystem>.Instance.RemoveListener<PlayerRecordEvent>(HandlePlayerRecordEvent);
		}



		protected override void UpdateDataInternal()
		{
			if (LocalPlayer.Instance.IsInitialized)
			{
				dayText.text = Localizer.Get("Day") + " " + LocalPlayer.Instance.Record.Days;
			}
		}



		/// <summary>
		/// The night ends only when the game hides the dialog.
		/// </summary>
		protected override void PerformDefaultAction()
		{
		}
		#endregion AbstractDialog<UIDayCycleDialog> Overrides



		#region Methods
		/// <summary>
		/// onShown runs once the screen is covered.
		/// </summary>
		public void Show(Action onShown)
		{
			ShowInternal(null, onShown);
		}



		void HandlePlayerRecordEvent(PlayerRecordEvent @event)
		{
			if ((@event.Type & PlayerRecordEvent.RecordChangeType.Days) == PlayerRecordEvent.RecordChangeType.Days)
			{
				UpdateData();
			}
		}
		#endregion Methods
	}
}
