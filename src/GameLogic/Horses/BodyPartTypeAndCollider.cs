namespace HorseHotel.GameLogic.Horses
{
	using System;
	using UnityEngine;

	/// <summary>
	/// One body part of a horse model and the bone that carries it.
	/// </summary>
	[Serializable]
	public class BodyPartTypeAndCollider
	{
		public BodyPartType bodyPartType;
		public Transform bone;
	}
}
