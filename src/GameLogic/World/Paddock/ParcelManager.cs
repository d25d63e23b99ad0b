/*
 * Builds and tears down ParcelControllers for every Parcel in the loaded scene, backed by the
 * player's parcel records. Initialize loads or creates a record for each parcel's settings, links
 * a controller (reusing one already stored on the record) and then refreshes that parcel's model.
 * Shutdown disposes every tracked controller in reverse order and empties the static list.
 */
namespace HorseHotel.GameLogic.World.Paddock
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using elbeRo.EventSystems;
	using elbeRo.Extensions;
	using UnityEngine;

	using elbeRo.General;
	using elbeRo.Localization;
	using elbeRo.Serialization;
	using elbeRo.Singleton;

	using HorseHotel.GameLogic.Player;

	public class ParcelManager : AbstractSingleton<ParcelManager>
	{
		// ------------------------------------------------
		// Static Variables
		// ------------------------------------------------
		private static List<ParcelController> parcelControllers = new List<ParcelController> ();

		// ------------------------------------------------
		// Initialisation
		// ------------------------------------------------
		public static void Initialize( IPlayer player )
		{
			var record = player.Record;

			// Create controller instances for parcels;
			foreach( var parcel in GameObject.FindObjectsOfType<Parcel>() )
			{
				var parcelRecord = record.Parcels.LoadOrCreateRecord ( parcel.Settings );

				// A parcel without a record gets no controller but is still refreshed, so it shows
				// the locked model.
				if ( parcelRecord )
				{
					CreateController ( parcelRecord, parcel );
				}

				parcel.UpdateModel ( false );
			}
		}

		public static void Clear()
		{
			
		}

		public static void Shutdown()
		{
			// dispose all controllers
			var i = parcelControllers.Count;
			while ( --i >= 0 )
			{
				var controller = parcelControllers [ i ];

				// Dispose also redraws each parcel, so after Shutdown every linked parcel shows
				// its locked model.
				controller.Dispose ();
				parcelControllers.RemoveAt ( i );
			}
		}

		// ------------------------------------------------
		// Helper
		// ------------------------------------------------
		private static ParcelController CreateController( ParcelRecord record, Parcel parcel )
		{
			ParcelController created = null;

			if ( record.Controller == null )
			{
				created = new ParcelController ( record, parcel );
				// The constructor has already written itself into record.Controller, so this adds
				// the new controller to the list.
				parcelControllers.Add ( record.Controller );
			}
			else
			{
				var controller = record.Controller;
				// Re-initializing a reused controller disposes its old links first and then binds
				// it to this parcel.
				controller.Initialize ( record, parcel );

				// The Contains check keeps a reused controller from being listed twice.
				if ( !parcelControllers.Contains ( controller ) )
				{
					parcelControllers.Add ( controller );
				}
			}

			return created;
		}
	}
}
