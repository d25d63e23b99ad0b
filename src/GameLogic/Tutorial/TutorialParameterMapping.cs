/*
 * Component holding a tutorial controller and its list of parameter-value pairs. StartTutorial and
 * TutorialRuntimeManager.Initialize get it from the menu manager's object and pass ParameterList
 * to SynchronizeParameters. Both serialized fields are hidden from the default inspector.
 */
namespace HorseHotel.GameLogic.Tutorial
{
	using elbeRo.General;
	using elbeRo.StateMachine;
	using UnityEngine;

	[AddComponentMenu("HorseHotel/GameLogic/Tutorial/TutorialParameterMapping")]
	public class TutorialParameterMapping : CachedMonoBehaviour
	{
		[SerializeField]
		[HideInInspector]
		private TutorialStateMachineController tutorialStateMachineController;
		[SerializeField]
		[HideInInspector]
		private TutorialParameter[] parameterList;

		private TutorialRuntime runtime;
		private TutorialRecord record;

		public TutorialStateMachineController TutorialStateMachineController { get { return this.tutorialStateMachineController; } }
		public TutorialRuntime Runtime { get { return this.runtime; } }
		public TutorialRecord Record { get { return this.record; } }
		public TutorialParameter[] ParameterList { get { return this.parameterList; } }

		/// <summary>
		/// Logs each tutorial state exit with the runtime's controller and the state's unique name.
		/// </summary>
		private void HandleStateExitEvent(IStateMachineRuntime runtime, IState state, IState nextState)
		{
			Debug.Log("Tutorial State Exit: " + runtime.Controller + ": " + state.UniqueName);
		}

		/// <summary>
		/// Entry counterpart of the exit log above.
		/// </summary>
		private void HandleStateEnterEvent(IStateMachineRuntime runtime, IState state, IState lastState)
		{
			Debug.Log("Tutorial State Entered: " + runtime.Controller + ": " + state.UniqueName);
		}
	}
}
