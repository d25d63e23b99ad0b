/*
 * Serializable save data for one horse: its settings asset, name, gender, disease, attributes,
 * mission, medicine flag and mane side. The controller link exists only at runtime and is set when
 * the horse is spawned. Stat changes go through AddRemoveAttribute, which treats
 * HorseAttributeType as bit flags and applies the delta to every attribute it covers. OnDayCycled
 * refills energy and clears the medicine flag.
 */
namespace HorseHotel.GameLogic.Horses
{
	using Agent;
	using Database;
	using elbeRo.Database;
	using elbeRo.Extensions;
	using Items;
	using Missions;
	using elbeRo.Serialization;
	using System;
	using System.Runtime.Serialization;
	using UnityEngine;

	[Serializable]
	[DataContract]
	public sealed class HorseRecord : AbstractAgentRecord
	{
		#region Constructors

		public HorseRecord(
			HorseSettings horseSettings,
			string name,
			Gender gender,
			HorseDisease disease,
			HorseAttributes attributes
		) {
			this.disease = disease;
			this.horseSettings = horseSettings;
			this.name = name;
			this.gender = gender;
			// The mane side is picked at random once, at construction, and is saved, so it stays
			// the same across reloads.
			isRightMane = UnityEngine.Random.value > 0.5f ? true : false;

			// With null attributes the horse starts with no entries. Disease and IsTired then find
			// no Health or Energy attribute to read.
			if (attributes != null)
			{
				this.attributes = attributes.Clone();
			}
			else
			{
				this.attributes = new HorseAttributes();
			}
		}

		#endregion Constructors

		#region Fields

		[SerializeField]
		[DataMember]
		private MissionRecordRef mission = new MissionRecordRef();

		[SerializeField]
		[DataMember]
		private HorseAttributes attributes = default;

		[SerializeField]
		[DataMember]
		private string name = default;

		// The settings that the horse originated from, but that it could be different than it was originally
		// depending on if the settings were unique or not.

		[SerializeField]
		[DataMember]
		private AssetRef<HorseSettings> horseSettings;


		[SerializeField]
		[DataMember]
		private string spawnpointId;

		[SerializeField]
		[DataMember]
		private Gender gender = default;

		[SerializeField]
		[DataMember]
		private HorseDisease disease = HorseDisease.Healthy;

		[SerializeField]
		[DataMember]
		private bool recievedMedicineToday = false;

		/// <summary>
		/// Not saved, so it is null after loading until a controller is created for this record.
		/// </summary>
		[NonSerialized]
		[IgnoreDataMember]
		private HorseController controller = default;

		[SerializeField]
		[DataMember]
		private bool isRightMane;
		#endregion Fields

		#region Events

		/// <summary>
		/// Event that invokes when happiness changes
		/// </summary>
		[field: NonSerialized]
		public event Action<HorseRecord, int> OnHappinessChanged;

		#endregion Events

		#region Properties

		[IgnoreDataMember]
		public HorseAttributes Attributes { get { return attributes; } }

		/// <summary>
		/// * [The horse settings] that the horse originated from, but that it could be different than it was originally
		/// depending on if the settings were unique or not.
		/// </summary>
		[IgnoreDataMember]
		public HorseSettings Settings
		{
			get { return horseSettings; }
		}

		[IgnoreDataMember]
		public Gender Gender { get { return gender; } }

		[IgnoreDataMember]
		public string RawName { get { return name; } }

		[IgnoreDataMember]
		public override IAgentController Controller
		{
			get { return controller; }
			// A value that is not a HorseController is stored as null.
			set { controller = value as HorseController; }
		}

		[IgnoreDataMember]
		public override IAgent Agent { get { return (controller) ? controller.Agent : null; } }

		[IgnoreDataMember]
		public MissionRecord Mission
		{
			get
			{
				return mission.Record;
			}

			set
			{
				mission.Record = value;
			}
		}

		[IgnoreDataMember]
		public HorseController HorseController { get { return Controller as HorseController; } }

		[IgnoreDataMember]
		public HorseDisease Disease {
			get {
				// Health at 100 reports Healthy whatever the stored disease is. The stored value
				// is kept and returns once Health drops.
				if (attributes.GetAttribute(HorseAttributeType.Health).Value >= HorseAttributes.MaxAttributeValue)
				{
					return HorseDisease.Healthy;
				}
				else
				{
					return disease;
				}
			}
		}

		[IgnoreDataMember]
		public bool RecievedMedicineToday
		{
			get
			{
				return recievedMedicineToday;
			}

			set
			{
				recievedMedicineToday = value;
			}
		}

		[IgnoreDataMember]
		public bool IsRightMane
		{
			get
			{
				return isRightMane;
			}
		}

		public bool IsTired
		{
			get
			{
				HorseAttribute energy = Attributes.GetAttribute(HorseAttributeType.Energy);
				// The horse counts as tired once energy reaches 0. An Energy attribute must exist.
				return (energy.Value <= 0);
			}
		}
		#endregion Properties

		#region Methods

		[OnDeserialized]
		private void OnDeserialized(StreamingContext sc)
		{
		}

		public string GetLocalizedName()
		{
			return elbeRo.Localization.Localizer.Get(name);
		}

		/// <summary>
		/// The agent-side treat reaction happens only when the horse is spawned, but the stat
		/// change always applies. The item needs a HorseAttributeComponent.
		/// </summary>
		public void GiveTreat(ItemRecord treatItem)
		{
			if (HorseController)
			{
				HorseController.GiveTreat(treatItem);
			}

			HorseAttributeComponent comp = treatItem.ItemSettings.GetComponent<HorseAttributeComponent>();
			AddRemoveAttribute(comp.AttributeType, comp.StatsAmount);
		}

		/// <summary>
		/// Applies delta to every enum value whose bits are all contained in attributeType, so a
		/// combined value updates each member. A zero-valued member, if one exists, matches any
		/// argument because x &amp; 0 == 0. Returns true if at least one attribute accepted the
		/// change.
		/// </summary>
		public bool AddRemoveAttribute(HorseAttributeType attributeType, int delta)
		{
			var values = Enum.GetValues(typeof(HorseAttributeType));

			bool isUpdated = false;
			for (int i = 0; i < values.Length; i++)
			{
				HorseAttributeType value = (HorseAttributeType)values.GetValue(i);
				if ((attributeType & value) == value)
				{
					isUpdated |= attributes.GetAttribute(value).AddRemoveValueClamped(delta);
				}
			}

			return isUpdated;
		}

		/// <summary>
		/// Returns the result for the first matching enum value only, so other flags in a
		/// combination are not checked. Returns false when none match.
		/// </summary>
		public bool CheckAttributeSufficiency(HorseAttributeType attributeType, int delta)
		{
			var values = Enum.GetValues(typeof(HorseAttributeType));

			for (int i = 0; i < values.Length; i++)
			{
				HorseAttributeType value = (HorseAttributeType)values.GetValue(i);
				if ((attributeType & value) == value)
				{
					return attributes.GetAttribute(value).CheckSufficientValue(delta);
				}
			}

			return false;
		}

		public void OnDayCycled()
		{
			// Adding 100 is clamped at the maximum, so energy is full afterwards from any starting
			// value.
			AddRemoveAttribute(HorseAttributeType.Energy, 100);
			RecievedMedicineToday = false;
		}

		#endregion Methods
	}
}
