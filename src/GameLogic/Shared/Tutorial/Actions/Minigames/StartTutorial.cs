/*
 * Tutorial action that starts another tutorial through TutorialRuntimeManager and fills that
 * tutorial's parameters from the TutorialParameterMapping on the menu manager's object. It can
 * stay unfinished until that tutorial stops. It learns of the stop by listening to the manager's
 * static stopped event between state enter and exit.
 */
using HorseHotel.GameLogic.Tutorial;
using UnityEngine;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Player;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Paddock;
using elbeRo.UI.Window;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.Database;
using elbeRo.UI;
using HorseHotel.UI;
using elbeRo.StateMachine;

namespace HorseHotel.GameLogic.Shared.Tutorial.Actions.Minigames
{
	[UnityEngine.AddComponentMenu("HorseHotel/Shared/Tutorials/Start Tutorial")]
	public sealed class StartTutorial : AbstractTutorialAction
	{
        [SerializeField]
        private ObjectParameter tutorial;
        [SerializeField]
        private bool waitForTutorialFinish;

        private bool stateStarted = false;

        public override void OnStateEnter()
		{
			base.OnStateEnter();
            // Without waitForTutorialFinish the action counts as finished at once; otherwise
            // HandleTutorialStopped sets it later.
            this.IsFinished = !this.waitForTutorialFinish;

            var tutorialRuntime = TutorialRuntimeManager.StartTutorial(this.tutorial.Value as TutorialStateMachineController);
            var parameterMapping = MenuManager.Instance.cachedGameObject.GetComponent<TutorialParameterMapping>();
            tutorialRuntime.Tutorial.SynchronizeParameters(parameterMapping.ParameterList);

            TutorialRuntimeManager.OnTutorialStopped += HandleTutorialStopped;

            stateStarted = true;
        }

        public override void OnStateExit()
        {
            base.OnStateExit();

            // The event is static, so unsubscribing here keeps a later stop of the tutorial from
            // reaching this action after its state has ended.
            TutorialRuntimeManager.OnTutorialStopped -= HandleTutorialStopped;

            stateStarted = false;
        }

        private void HandleTutorialStopped(TutorialRuntime runtime)
        {
            // Tutorials are matched by Id, so a stop of any other tutorial is ignored.
            if(runtime.Tutorial.Id == (this.tutorial.Value as TutorialStateMachineController).Id)
            {
                this.IsFinished = true;
            }
        }
    }
}
