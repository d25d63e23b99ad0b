/*
 * Keeps a horse's list of attributes, at most one per type when entries are added through
 * AddAttribute, and defines the 0..100 range that HorseAttribute clamps to.
 */
namespace HorseHotel.GameLogic.Horses
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using UnityEngine;

	[Serializable]
	[DataContract]
	public sealed class HorseAttributes
	{
		#region Fields

		public const int MinAttributeValue = 0;
		public const int MaxAttributeValue = 100;

		/// <summary>
		/// The different attributes that are available for a horse to have
		/// </summary>
		[SerializeField]
		[DataMember]
		private List<HorseAttribute> attributes = new List<HorseAttribute>();
		#endregion Fields

		#region Properties

		/// <summary>
		/// Returns the list itself, not a copy, so adding through it skips the one-per-type check.
		/// </summary>
		public List<HorseAttribute> All { get { return attributes; } }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns the first entry of that type, or null if there is none. Callers that read Value
		/// need the attribute to exist.
		/// </summary>
		public HorseAttribute GetAttribute(HorseAttributeType type)
		{
			return attributes.Find((e) => { return e.Type == type; });
		}

		/// <summary>
		/// A second attribute of a type already present is silently ignored and the first one is
		/// kept.
		/// </summary>
		public void AddAttribute(HorseAttribute attribute)
		{
			if (attributes.Find((e) => { return e.Type == attribute.Type; }) == null)
			{
				attributes.Add(attribute);
			}
		}

		/// <summary>
		/// Energy is skipped. An empty list, or one holding only Energy, counts as maxed.
		/// </summary>
		public bool MaxedAllAttributes
		{
			get
			{
				for (int i = 0; i < attributes.Count; i++)
				{
					if (attributes[i].Type == HorseAttributeType.Energy)
					{
						// energy doesn't count
						continue;
					}

					if (attributes[i].Value != MaxAttributeValue)
					{
						// if theres an attribute thats not maxed, return false
						return false;
					}
				}

				return true;
			}
		}
		#endregion Methods
	}
}
