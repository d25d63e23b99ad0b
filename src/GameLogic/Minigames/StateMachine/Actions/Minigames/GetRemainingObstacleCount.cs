/*
 * Counts the spawned jumping obstacles that are still upcoming or current and writes that number
 * to count. The list is fetched once on state enter and cached. It is recounted immediately and
 * then on every update while everyFrame is true.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.World.Buildings;
using elbeRo.StateMachine.Parameters;
using System.Collections.Generic;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the remaining obstacles of the given saved obstacle list.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Remaining Obstacle Count")]
    public sealed class GetRemainingObstacleCount : AbstractAction
	{
		#region Inspector
		[SerializeField]
		private InstanceParameter spawnedObstacles;

		[SerializeField]
		private IntParameter count;

		[SerializeField]
		private BoolParameter everyFrame;

		#endregion

		/// <summary>
		/// This field is set in OnStateEnter, so it must be called before any update;
		/// GetRemainingCount needs the list.
		/// </summary>
		private List<JumpingObstacle> obstacles;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			obstacles = (List<JumpingObstacle>)spawnedObstacles.Value;
			GetRemainingCount();
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			if(everyFrame)
			{
				GetRemainingCount();
			}
		}

		private void GetRemainingCount()
		{
			List<JumpingObstacle> remainingObstacles = obstacles.FindAll(obstacle =>
			{
				// Passed and failed obstacles are not counted. For example, states Passed,
				// Current, Upcoming, Upcoming give 3.
				return obstacle.ObstacleState == ObstacleState.Upcoming || obstacle.ObstacleState == ObstacleState.Current;
			});

			count.Value = remainingObstacles.Count;
		}
	}
}
