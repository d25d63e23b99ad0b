using UnityEngine;
using UnityEngine.UI;

using elbeRo.General;
using HorseHotel.GameLogic.Horses;


namespace HorseHotel.UI
{
	/// <summary>
	/// Shows a horse's energy on the filled image it sits on: the fill amount is the energy over
	/// the maximum attribute value.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/UI: Energy Bar Renderer")]
	[RequireComponent(typeof(Image))]
	public sealed class UIEnergyBarRenderer : CachedMonoBehaviour
	{
		#region Methods
		public void SetEnergyLevel(HorseRecord horse)
		{
			int energy = horse.Attributes.GetAttribute(HorseAttributeType.Energy).Value;

			GetComponent<Image>().fillAmount = (float)energy / HorseAttributes.MaxAttributeValue;
		}
		#endregion Methods
	}
}
