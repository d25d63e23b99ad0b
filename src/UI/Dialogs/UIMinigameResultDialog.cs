using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using elbeRo.Localization;
using HorseHotel.GameLogic.Horses;
using Coroutine = elbeRo.General.Coroutine;


namespace HorseHotel.UI.Dialogs
{
	/// <summary>
	/// Shows what a minigame step changed on a horse: the attributes, the change ("+10") and the
	/// attribute's value as a bar. It hides itself after the given duration; a duration of 0 or
	/// less keeps it up until it is closed.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Dialogs/UI: Minigame Result Dialog")]
	public sealed class UIMinigameResultDialog : AbstractDialog<UIMinigameResultDialog>
	{
		#region Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text horseName;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Tooltip("The localized names of the changed attributes")]
		Text attributeText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text deltaText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Tooltip("A filled image; its fill amount is the first changed attribute's value over the maximum")]
		Image valueBar;

		HorseRecord currentHorse;
		HorseAttributeType currentType;
		int currentDelta;
		int currentValue;

		Coroutine hideCoroutine;
		#endregion Variables



		#region AbstractDialog<UIMinigameResultDialog> Overrides
		protected override void UpdateDataInternal()
		{
			horseName.text = currentHorse.GetLocalizedName();
			deltaText.text = (currentDelta > 0 ? "+" : string.Empty) + currentDelta;
			valueBar.fillAmount = (float)currentValue / HorseAttributes.MaxAttributeValue;

			List<string> names = new List<string>();
			foreach (HorseAttributeType type in GetAttributeTypes(currentType))
			{
				names.Add(Localizer.Get("Horse.Attribute." + type));
			}
			attributeText.text = string.Join(", ", names.ToArray());
		}
		#endregion AbstractDialog<UIMinigameResultDialog> Overrides



		#region Methods
		/// <summary>
		/// For a change already applied: the bar shows the new value.
		/// </summary>
		public void Show(HorseRecord horse, HorseAttributeType type, int oldValue, int newValue, float duration)
		{
			ShowResult(horse, type, newValue - oldValue, newValue, duration);
		}



		/// <summary>
		/// For a change given as an amount: the bar shows the horse's current value.
		/// </summary>
		public void Show(HorseRecord horse, HorseAttributeType type, int delta, float duration)
		{
			int value = 0;
			foreach (HorseAttributeType attributeType in GetAttributeTypes(type))
			{
				HorseAttribute attribute = horse.Attributes.GetAttribute(attributeType);
				if (attribute != null)
				{
					value = attribute.Value;
					break;
				}
			}

			ShowResult(horse, type, delta, value, duration);
		}



		void ShowResult(HorseRecord horse, HorseAttributeType type, int delta, int value, float duration)
		{
			currentHorse = horse;
			currentType = type;
			currentDelta = delta;
			currentValue = value;

			// A new result replaces the one on screen and restarts the timer.
			if (hideCoroutine)
			{
				hideCoroutine.KillCoroutine();
				hideCoroutine = null;
			}

			if (!ShowInternal())
			{
				UpdateData();
			}

			if (duration > 0f)
			{
				hideCoroutine = Coroutine.WaitForSeconds(duration, () =>
				{
					hideCoroutine = null;
					Hide();
				});
			}
		}



		/// <summary>
		/// The single attribute types in the mask, in enum order.
		/// </summary>
		static IEnumerable<HorseAttributeType> GetAttributeTypes(HorseAttributeType mask)
		{
			foreach (HorseAttributeType type in Enum.GetValues(typeof(HorseAttributeType)))
			{
				if ((mask & type) == type)
				{
					yield return type;
				}
			}
		}
		#endregion Methods
	}
}
