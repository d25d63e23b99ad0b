/*
 * Shows one horse's file. Show stores the horse record and opens the dialog, or refreshes it when
 * it is already open. UpdateDataInternal then writes the record's name, portrait and six
 * attributes into the serialized widgets. Each attribute goes through ShowAttribute, which sets a
 * bar's fill to the value over HorseAttributes.MaxAttributeValue and sets the text to the number.
 */
using UnityEngine;
using UnityEngine.UI;

using elbeRo.Extensions;
using HorseHotel.GameLogic.Horses;


namespace HorseHotel.UI.Dialogs
{
	/// <summary>
	/// The horse's file: its name, portrait and attributes, each as a fill bar and a number.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Dialogs/UI: Horse File Dialog")]
	public sealed class UIHorseFileDialog : AbstractDialog<UIHorseFileDialog>
	{
		#region Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Horse")]
		Text horseName;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Image horsePortrait;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Attributes")]
		Image careBar;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text careText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Image trustBar;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text trustText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Image agilityBar;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text agilityText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Image strengthBar;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text strengthText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Image healthBar;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text healthText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Image energyBar;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text energyText;

		/// <summary>
		/// Set only by Show and read on every refresh, so UpdateDataInternal needs Show to have run
		/// first. Holding the record itself means a later refresh shows its current values.
		/// </summary>
		HorseRecord currentHorse;
		#endregion Variables



		#region AbstractDialog<UIHorseFileDialog> Overrides
		protected override void UpdateDataInternal()
		{
			horseName.text = currentHorse.GetLocalizedName();
			horsePortrait.ApplySprite(currentHorse.Settings.PortraitImage);

			ShowAttribute(HorseAttributeType.Care, careBar, careText);
			ShowAttribute(HorseAttributeType.Trust, trustBar, trustText);
			ShowAttribute(HorseAttributeType.Agility, agilityBar, agilityText);
			ShowAttribute(HorseAttributeType.Strength, strengthBar, strengthText);
			ShowAttribute(HorseAttributeType.Health, healthBar, healthText);
			ShowAttribute(HorseAttributeType.Energy, energyBar, energyText);
		}
		#endregion AbstractDialog<UIHorseFileDialog> Overrides



		#region Methods
		public void Show(HorseRecord horse)
		{
			currentHorse = horse;

			// Showing another horse while open refreshes the open dialog.
			if (!ShowInternal())
			{
				UpdateData();
			}
		}



		/// <summary>
		/// A horse without the attribute shows an empty bar and no number.
		/// </summary>
		void ShowAttribute(HorseAttributeType type, Image bar, Text text)
		{
			HorseAttribute attribute = currentHorse.Attributes.GetAttribute(type);
			int value = attribute != null ? attribute.Value : 0;

			// The float cast keeps the fraction: if the maximum were 100, a value of 45 gives
			// 0.45, where integer division would give 0 and leave every bar below the maximum
			// empty.
			bar.fillAmount = (float)value / HorseAttributes.MaxAttributeValue;
			// A missing attribute gives empty text while a real 0 shows "0", so the two cases stay
			// apart even though both bars are empty.
			text.text = attribute != null ? value.ToString() : string.Empty;
		}
		#endregion Methods
	}
}
