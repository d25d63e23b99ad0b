/*
 * Holds one horse stat as a type and an integer value, and changes it only through an adjustment
 * that refuses to go below zero and clamps the result to the range HorseAttributes defines.
 */
namespace HorseHotel.GameLogic.Horses
{
	using System;
	using System.Runtime.Serialization;
	using UnityEngine;

	[Serializable]
	[DataContract]
	public sealed class HorseAttribute
	{
		#region Fields

		[SerializeField]
		[DataMember]
		private HorseAttributeType type = default;

		[SerializeField]
		[DataMember]
		private int value = 1;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HorseAttribute"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="type">The type.</param>
		public HorseAttribute(int value, HorseAttributeType type)
		{
			this.type = type;
			this.value = value;
		}

		#endregion Constructors

		#region Properties

		[IgnoreDataMember]
		public int Value { get { return value; } }

		[IgnoreDataMember]
		public HorseAttributeType Type { get { return type; } }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Rejects only changes that would go below zero. For example, 40 - 50 logs an error,
		/// leaves 40 and returns false. Anything else is clamped to 0..100, so 95 + 10 gives 100
		/// and returns true although 5 points are lost.
		/// </summary>
		public bool AddRemoveValueClamped(int delta)
		{
			Debug.Log("Add " + delta + " to " + type);
			if (value + delta >= 0)
			{
				value = Mathf.Clamp(value + delta, HorseAttributes.MinAttributeValue, HorseAttributes.MaxAttributeValue);
				return true;
			}
			else
			{
				Debug.LogError("Cannot cleanly subtract " + delta + " from " + value + " " + Type.ToString() + ".");
				return false;
			}
		}

		/// <summary>
		/// Uses the same below-zero test as AddRemoveValueClamped but changes nothing. The upper
		/// bound is not checked.
		/// </summary>
		public bool CheckSufficientValue(int delta)
		{
			return (value + delta >= 0);
		}

		#endregion Methods
	}
}
