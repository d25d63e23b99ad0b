/*
 * Concrete, empty horse behaviour asset type listed in the component menu.
 */
using elbeRo.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Horses.Behaviour
{
	[AddComponentMenu("Horse Behaviour")]
	public sealed class HorseBehaviour : AbstractHorseBehaviour
	{
	}
}
