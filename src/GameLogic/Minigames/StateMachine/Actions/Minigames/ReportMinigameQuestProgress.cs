/*
 * Reports one unit of progress toward minigame quest goals each time its state is entered. The
 * progress carries the current state machine runtime and the horse from the parameter as named
 * values under the keys "runtime" and "horse", so goal code can read them.
 */
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Quests;
using HorseHotel.GameLogic.Quests.Goals;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/ReportMinigameQuestProgress")]
    public sealed class ReportMinigameQuestProgress : AbstractAction
    {
        // -------------------------------------------
        // Serialized Variables
        // -------------------------------------------
        [SerializeField]
        private InstanceParameter horse;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // A parameter value that is not a HorseRecord is passed as null under "horse" rather
            // than stopping the report.
            QuestManager.ReportQuestProgress(
                QuestProgress
                    .Create<MinigameGoal>(1)
                    .AddParameter("runtime", this.Runtime)
                    .AddParameter("horse", this.horse.Value as HorseRecord)
            );
        }
    }
}
