using System;
using HorseHotel.GameLogic.Horses;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.Lunge
{
	/// <summary>
	/// One input of a lunge trick: the body part to tap and its time window in seconds from the
	/// start of the trick, range.x when the circle shows and range.y when it is gone.
	/// </summary>
	[Serializable]
	public class BodyPartTypeAndRange
	{
		public BodyPartType bodyPartType;
		public Vector2 range;
	}
}
