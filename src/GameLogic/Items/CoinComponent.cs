/*
 * Redeems a coin item by crediting the local player.
 */
namespace HorseHotel.GameLogic.Items
{
	using GameLogic.Player;
	using UnityEngine;

	[AddComponentMenu("Coin")]
	[elbeRo.Attributes.DisallowMultipleComponent(typeof(CoinComponent))]
	public sealed class CoinComponent : AbstractItemComponent
	{
		#region Methods

		public override void Redeem(ItemRecord itemRecord)
		{
			// Credits count times the item price, for example 3 coins at a price of 5 give 15.
			LocalPlayer.Instance.Record.AddCredits(itemRecord.Count * Item.Price);
		}

		#endregion Methods
	}
}
