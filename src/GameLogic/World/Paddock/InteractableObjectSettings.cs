/*
 * Id-based asset whose only setting is an animation trigger name set in the inspector and exposed
 * read-only.
 */
namespace HorseHotel.GameLogic.World.Paddock
{
	using System;
	using elbeRo.Database;
	using elbeRo.Localization;
	using UnityEngine;

	public class InteractableObjectSettings : IdAsset
	{
		// ------------------------------------------------
		// Fields
		// ------------------------------------------------
		[SerializeField]
		private String animationTrigger;

		// ------------------------------------------------
		// Properties
		// ------------------------------------------------
		public String AnimationTrigger
		{
			get
			{
				return animationTrigger;
			}
		}
	}
}
