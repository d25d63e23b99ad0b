namespace HorseHotel.GameLogic.Horses
{
	using System;
	using elbeRo.Audio;
	using UnityEngine;

	/// <summary>
	/// The sound and particle effect a footstep plays on ground of the given layers.
	/// </summary>
	[Serializable]
	public class FootstepMapping
	{
		public LayerMask layermask;
		public AudioObject soundEffect;
		public GameObject particleEffect;
	}
}
