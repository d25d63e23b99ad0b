/*
 * Serializable price and count pair used by both item settings and item records; the inspector
 * clamps each to zero or more, and count starts at one.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

using elbeRo.Attributes;

namespace HorseHotel.GameLogic.Items
{
	[System.Serializable]
	[DataContract]
	public sealed class ItemAttributes
	{
	    [SerializeField]
	    [DataMember]
	    [Clamp(0, Int32.MaxValue)]
	    public int price = 0;
	    [SerializeField]
	    [DataMember]
	    [Clamp(0, Int32.MaxValue)]
	    public int count = 1;
	}
}
