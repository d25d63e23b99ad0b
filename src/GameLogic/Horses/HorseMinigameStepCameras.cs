/*
 * Stores, per minigame settings asset, the list of camera points for that minigame's steps, and
 * looks a list up by the asset's Id.
 */
namespace HorseHotel.GameLogic.Horses
{
	using elbeRo.General;
	using Minigames;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using World.Buildings;

	[AddComponentMenu("HorseHotel/GameLogic/Horses/Horse Minigame Step Cameras")]
	public sealed class HorseMinigameStepCameras : CachedMonoBehaviour
	{
		[Serializable]
		public struct Camerapoints
		{
			public MinigameSettings asset;
			public List<Camerapoint> camerapoints;
		}

		[SerializeField]
		Camerapoints[] minigameCamerapoints;

		/// <summary>
		/// Scans the entries in order and returns the list of the first one whose asset Id equals
		/// guid, or null if none matches. The list itself is returned, not a copy.
		/// </summary>
		public List<Camerapoint> GetCamerapointsByMinigameId(string guid)
		{
			for (int i = 0; i < minigameCamerapoints.Length; i++)
			{
				if (minigameCamerapoints[i].asset.Id.Equals(guid))
				{
					return minigameCamerapoints[i].camerapoints;
				}
			}

			return null;
		}
	}
}
