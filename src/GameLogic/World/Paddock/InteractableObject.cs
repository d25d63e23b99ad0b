/*
 * Scene component for an object in a paddock parcel. It links its hidden, serialized settings
 * asset to the controller that InteractableObjectController writes into Controller at runtime and
 * clears again on Dispose.
 */
namespace HorseHotel.GameLogic.World.Paddock
{
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using elbeRo.General;
	using UnityEngine;

	public class InteractableObject : CachedMonoBehaviour
	{
		// ------------------------------------------------
		// Fields
		// ------------------------------------------------
		[SerializeField, HideInInspector]
		private InteractableObjectSettings settings;

		// ------------------------------------------------
		// Properties
		// ------------------------------------------------
		public InteractableObjectSettings Settings
		{
			get
			{
				return settings;
			}
		}

		public InteractableObjectController Controller { get; set; }
	}
}
