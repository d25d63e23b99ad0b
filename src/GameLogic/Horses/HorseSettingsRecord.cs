/*
 * Stores, per player, a HorseSettings asset together with an unlocked flag. The flag starts from
 * the asset's default and can then change on its own.
 */
namespace HorseHotel.GameLogic.Horses
{
	using elbeRo.Database;
	using elbeRo.Serialization;
	using System.Runtime.Serialization;
	using UnityEngine;

	[DataContract]
	[System.Serializable]
	public sealed class HorseSettingsRecord : SerializedUnique
	{
		#region Constructors

		public HorseSettingsRecord(HorseSettings horseSettings)
		{
			this.horseSettings = horseSettings;
			// The default is copied once here, so later changes to the asset's flag do not reach
			// existing records.
			Unlocked = horseSettings.Unlocked;
		}

		#endregion Constructors

		#region Fields

		[SerializeField]
		[DataMember]
		private AssetRef<HorseSettings> horseSettings = default;

		[SerializeField]
		[DataMember]
		private bool unlocked = default;

		#endregion Fields

		#region Properties		

		[IgnoreDataMember]
		public HorseSettings Settings { get { return horseSettings; } }

		[IgnoreDataMember]
		public bool Unlocked
		{
			get { return unlocked; }
			set { unlocked = value; }
		}
		#endregion Properties
	}
}
