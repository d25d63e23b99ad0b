/*
 * Scene singleton for the riding hall that exposes its center camera point, which the asset
 * verifier requires to be set.
 */
namespace HorseHotel.GameLogic.World.Buildings.RidingHall
{
	using elbeRo.AssetVerifier.Attributes;
	using elbeRo.General;
	using elbeRo.Singleton;

	using UnityEngine;

	[AddComponentMenu("HorseHotel/GameLogic/World/Buildings/RidingHall Controller")]
    public class RidingHallController : WeakMonoBehaviourSingleton<RidingHallController>
	{
		[SerializeField]
		[VerifyNotNull]
		private Camerapoint centerCamera;

		public Camerapoint CenterCamera { get { return this.centerCamera; } }
	}
}
