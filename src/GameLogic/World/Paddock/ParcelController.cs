/*
 * Runtime link between a parcel's saved record and its scene Parcel. It creates one
 * InteractableObjectController for each configured interactable that has settings. Initialize
 * points both the record and the parcel back at this controller. Dispose undoes those links,
 * disposes the interactable controllers and makes the parcel redraw its model, which then shows
 * the locked prefab. Clicks reach TryInteraction, which opens the unlock dialog for a locked
 * parcel; UnlockParcel records the unlock on the local player and spawns the unlock effect.
 */
namespace HorseHotel.GameLogic.World.Paddock
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	using elbeRo.EventSystems;
	using elbeRo.General;
	using elbeRo.Localization;
	using elbeRo.Pooling;
	using elbeRo.Singleton;
	using HorseHotel.GameLogic.Player;
	using HorseHotel.UI.Dialogs;

	public class ParcelController : IDisposable
	{
		// --------------------------------------------
		// Fields
		// --------------------------------------------
		private List<InteractableObjectController> interactableObjectControllers = new List<InteractableObjectController>();

		// --------------------------------------------
		// Constructors
		// --------------------------------------------
		public ParcelController( ParcelRecord record, Parcel parcel )
		{
			Initialize ( record, parcel );
		}

		// --------------------------------------------
		// Properties
		// --------------------------------------------
		public Parcel Parcel { get; private set; }
		/// <summary>
		/// While linked, Record and Parcel point back here through their Controller properties.
		/// </summary>
		public ParcelRecord Record { get; private set; }

		public ParcelSettings Settings
		{
			get
			{
				return Parcel.Settings;
			}
		}

		public Boolean IsUnlocked
		{
			get
			{
				return Record.IsUnlocked;
			}
		}

		public List<InteractableObjectController> InteractableObjectControllers
		{
			get
			{
				return interactableObjectControllers;
			}
		}

		// --------------------------------------------
		// Initialisation
		// --------------------------------------------
		public void Initialize( ParcelRecord record, Parcel parcel )
		{
			// Initialized again, the links and interactable controllers of before go first.
			Dispose ();

			// Dispose above cleared the old pair's links, so a parcel or record that is replaced
			// between calls is left unlinked.
			Parcel = parcel;

			Record = record;
			Record.Controller = this;

			Parcel.Controller = this;

			// create controller instances of all interactables
			for ( int i = 0; i < Parcel.Interactables.Length; i++ )
			{
				var interactable = Parcel.Interactables[i];

				// Empty entries and entries without settings are skipped, so the controller list
				// can be shorter than the array.
				if ( interactable && interactable.Settings )
				{
					var controller = new InteractableObjectController ( interactable );
					InteractableObjectControllers.Add ( controller );
				}
			}
		}

		// --------------------------------------------
		// Administration
		// --------------------------------------------
		public void TryInteraction()
		{
			// Clicks on an unlocked parcel do nothing here.
			if ( !Record.IsUnlocked )
			{
				UnlockParcelDialog.Instance.Show( Record );
			}
		}

		public void UnlockParcel()
		{
			if ( Parcel != null )
			{
				// The unlock is recorded on the player by passing the parcel's settings.
				LocalPlayer.Instance.UnlockParcel ( Parcel.Settings );

				// spawn unlock effect;
				var prefab = Parcel.Settings.UnlockEffect;
				// The effect is parented to the parcel; a null result is skipped.
				var go = GameObjectPool.Instantiate ( prefab, Parcel.cachedTransform );

				if ( go )
				{
					go.transform.localPosition = Vector3.zero;
				}
			}
		}

		// --------------------------------------------
		// IDisposable implementation
		// --------------------------------------------
		public void Dispose()
		{
			// Dispose all interactables
			var i = InteractableObjectControllers.Count;
 
			// Walks from the end so that each RemoveAt takes the last element; the list ends
			// empty.
			while ( --i >= 0 )
			{
				InteractableObjectControllers [ i ].Dispose ();
				InteractableObjectControllers.RemoveAt ( i );
			}

			if ( Record != null )
			{
				Record.Controller = null;
			}

			if ( Parcel != null )
			{
				Parcel.Controller = null;
				// Controller is already null at this point, so Record reads as null and the parcel
				// shows its locked prefab.
				Parcel.UpdateModel ();
			}
		}

		// ---------------------------------------------
		// Operators
		// ---------------------------------------------
		public static implicit operator bool ( ParcelController obj )
		{
			return ! ( obj == null );
		}

		public static bool operator true ( ParcelController obj )
		{
			return ! ( obj == null );
		}

		public static bool operator false ( ParcelController obj )
		{
			return ( obj == null );
		}
	}
}
