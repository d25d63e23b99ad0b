/*
 * On state enter, scores a jumping run as the share of spawned obstacles that did not fail. The
 * result is written to finalScore as a value from 0 to 1.
 */
using UnityEngine;
using HorseHotel.GameLogic.World.Buildings;
using elbeRo.StateMachine.Parameters;
using System.Collections.Generic;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the final score of the jumping minigame.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Jumping Final Score")]
    public sealed class GetJumpingFinalScore : AbstractAction
    {
        #region Inspector

        [SerializeField]
        private InstanceParameter spawnedObstacles;

        [SerializeField]
        private FloatParameter finalScore;

        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The parameter must hold a List<JumpingObstacle>, or the cast throws.
            List<JumpingObstacle> obstacles = (List<JumpingObstacle>)spawnedObstacles.Value;
            float score = 0;
            obstacles.ForEach(obstacle =>
            {
                if (!obstacle.HasFailed)
                {
                    score = score + 1;
                }
            });

            // Example: 5 obstacles with 1 failed gives 4 / 5 = 0.8. An empty list makes this 0 /
            // 0, which is NaN in float arithmetic.
            score = score / obstacles.Count;
            finalScore.Value = score;
        }
    }
}
