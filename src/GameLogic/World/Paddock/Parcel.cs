/*
 * Scene component for one paddock parcel. It shows a locked or unlocked model depending on its
 * record and forwards clicks to its controller. The record is reached only through the controller,
 * so until a ParcelController links itself the parcel counts as locked. While enabled, it listens
 * for parcel unlock events and swaps its model when an event names its own settings id.
 * ParcelController reads the interactables array to build one controller per usable entry.
 */
namespace HorseHotel.GameLogic.World.Paddock
{
	using UnityEngine;
	using UnityEngine.EventSystems;

	using elbeRo.Attributes;
	using elbeRo.Pooling;
	using elbeRo.Singleton;
	using elbeRo.EventSystems;

	using HorseHotel.Input;

	using EventSystem = elbeRo.EventSystems.EventSystem;

	public sealed class Parcel : AbstractClickableMonoBehaviour
	{
		// ------------------------------------------------
		// Fields
		// ------------------------------------------------
		[SerializeField]
		private ParcelSettings settings;
		[SerializeField]
		private GameObject lockedPrefab;
		[SerializeField]
		private GameObject unlockedPrefab;
		[SerializeField]
		[ReorderableList(true, true, true, true)]
		private InteractableObject[] interactables;

		/// <summary>
		/// The current pooled model under this transform, or null when none is shown.
		/// </summary>
		private GameObject modelInstance;

		// ------------------------------------------------
		// Properties
		// ------------------------------------------------
		public ParcelSettings Settings
		{
			get
			{
				return settings;
			}
		}

		/// <summary>
		/// Null while no controller is linked.
		/// </summary>
		public ParcelRecord Record
		{
			get
			{
				if ( Controller )
				{
					return Controller.Record;
				}

				return null;
			}
		}

		public ParcelController Controller { get; set; }

		public InteractableObject[] Interactables
		{
			get
			{
				return interactables;
			}
		}

		public GameObject ModelInstance
		{
			get
			{
				return modelInstance;
			}
		}

		// ------------------------------------------------
		// Events
		// ------------------------------------------------
		protected override void OnEnable()
		{
			base.OnEnable ();

			// Before a controller is linked this shows the locked prefab; ParcelManager calls
			// UpdateModel again after it links the controller.
			UpdateModel ( false );

			AbstractSingleton<EventSystem>.Instance.AddListener<ParcelUnlockEvent> ( HandleParcelUnlockedEvent );
		}

		private void OnDisable()
		{
			// The listener is removed on disable, so a disabled parcel does not react to unlock
			// events.
			AbstractSingleton<EventSystem>.Instance.RemoveListener<ParcelUnlockEvent> ( HandleParcelUnlockedEvent );
		}

		// ------------------------------------------------
		// Administration
		// ------------------------------------------------
		public void UpdateModel( bool showEffects = false )
		{
			// The locked prefab is used both when the record is locked and when no record is
			// linked.
			var model = ( Record != null && Record.IsUnlocked ) ? unlockedPrefab : lockedPrefab;

			// The old model is pooled before the new one is made; modelInstance is cleared, so
			// with no prefab it keeps no pooled object.
			if ( modelInstance )
			{
				GameObjectPool.ReturnToPool ( modelInstance );
				modelInstance = null;
			}

			if ( model )
			{
				// The new model is parented to the parcel and moved to its local origin.
				modelInstance = GameObjectPool.Instantiate ( model, cachedTransform );
				modelInstance.transform.localPosition = Vector3.zero;
			}
		}

		// ------------------------------------------------
		// Event Handler
		// ------------------------------------------------
		private void HandleParcelUnlockedEvent( ParcelUnlockEvent e )
		{
			// Compares ids rather than record objects, so the event only needs to name this
			// parcel's settings id.
			if ( e.Record.ParcelSettingsId == Settings.Id )
			{
				UpdateModel ();
			}
		}

		// ------------------------------------------------
		// Overrides
		// ------------------------------------------------
		public override void HandleClickEvent( PointerEventData eventData )
		{
			// Clicks before a controller is linked are ignored.
			if ( Controller )
			{
				Controller.TryInteraction();
			}
		}
	}
}
