/*
 * Serializable pairing of an item settings asset with a weight, exposed through IHasRandomWeight
 * for weighted random choice.
 */
using System;
using UnityEngine;

using elbeRo.Math;
using elbeRo.Attributes;
using elbeRo.Debugging;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.General;

using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Items
{
	[System.Serializable]
	public sealed class WeightedRandomItemSettings : IHasRandomWeight
	{
		public ItemSettings ItemSettings { get { return this.itemSettings; } }
		/// <summary>
		/// The multiplier is fixed at 1, so a stored weight of 2.5 is returned as 2.5.
		/// </summary>
		public float RandomWeight { get { float priceRandomMod = 1f; return this.randomWeight * priceRandomMod; } }

    	[SerializeField]
    	[VerifyNotNull]
    	private ItemSettings itemSettings;

    	/// <summary>
    	/// The inspector keeps this positive, but the constructor accepts any value.
    	/// </summary>
    	[SerializeField]
    	[Positive]
		private float randomWeight = 1f;

		public WeightedRandomItemSettings(ItemSettings itemSettings, float weight)
		{
			this.itemSettings = itemSettings;
			this.randomWeight = weight;
		}
	}
}
