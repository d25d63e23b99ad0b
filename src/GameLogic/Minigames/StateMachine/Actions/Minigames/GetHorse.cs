/*
 * On state enter, writes the horse record of the current minigame's target to result. Any target
 * that is not a HorseController leaves result unchanged.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the horse of the current minigame.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Horse")]
    public sealed class GetHorse : AbstractAction
    {
        #region Inspector        
        [SerializeField]
        private InstanceParameter result;
        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            MinigameRuntime runtime = Runtime;
            if (runtime.Target != null && runtime.Target is HorseController)
            {
                var horseController = runtime.Target as HorseController;
                // The output is the controller's HorseRecord and not the controller itself.
                result.Value = horseController.HorseRecord;
            }
        }
    }
}
