/*
 * Runtime wrapper that pairs with one InteractableObject. It writes itself into the object's
 * Controller on Initialize, clears that link on Dispose and tracks whether the object is in use.
 * The bool conversion and the true/false operators let callers write if (controller) as a null
 * test.
 */
namespace HorseHotel.GameLogic.World.Paddock
{
	using System;
	using elbeRo.General;
	using UnityEngine;

	public class InteractableObjectController : IDisposable
	{
		// ---------------------------------------------
		// Constructors
		// ---------------------------------------------
		public InteractableObjectController ( InteractableObject interactable )
		{
			Initialize ( interactable );
		}

		// ---------------------------------------------
		// Properties
		// ---------------------------------------------
		public InteractableObject Interactable { get; private set; }

		public InteractableObjectSettings Settings
		{
			get { return Interactable.Settings; }
		}

		public Boolean InUse { get; set; }

		// ---------------------------------------------
		// Methods
		// ---------------------------------------------
		public void Initialize ( InteractableObject interactable )
		{
			Interactable = interactable;
			Interactable.Controller = this;
			// Every initialization or re-initialization resets InUse to false.
			InUse = false;
		}

		public void Dispose ()
		{
			if( Interactable != null )
			{
				// Dispose leaves the Interactable property set and clears only the link from the
				// scene object back to this controller.
				Interactable.Controller = null;
			}
		}

		// ---------------------------------------------
		// Operators
		// ---------------------------------------------
		public static implicit operator bool ( InteractableObjectController obj )
		{
			// No == operator is declared in this class, so this is a reference comparison and only
			// a null reference converts to false.
			return ! ( obj == null );
		}

		public static bool operator true ( InteractableObjectController obj )
		{
			return ! ( obj == null );
		}

		public static bool operator false ( InteractableObjectController obj )
		{
			return ( obj == null );
		}
	}
}
