/*
 * Scene singleton for the jumping ground that exposes its start and end spawn points and a parent
 * transform set in the inspector.
 */
namespace HorseHotel.GameLogic.World.Buildings
{
	using elbeRo.General;
	using elbeRo.Singleton;
	using UnityEngine;

	[AddComponentMenu("HorseHotel/GameLogic/World/Buildings/JumpingGround")]
	public class JumpingGround : WeakMonoBehaviourSingleton<JumpingGround>
	{
		[SerializeField]
		private Spawnpoint startPoint;
		[SerializeField]
		private Spawnpoint endPoint;
		[SerializeField]
		private Transform parentTransform;

		public Spawnpoint StartPoint { get { return this.startPoint; } }
		public Spawnpoint EndPoint { get { return this.endPoint; } }
		public Transform ParentTransform { get { return this.parentTransform; } }
	}
}
