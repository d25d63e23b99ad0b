/*
 * Tutorial action that, on state enter, stops or resumes the countdown dialog according to a bool
 * parameter.
 */
namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
	using HorseHotel.GameLogic.World.Tutorial;
	using HorseHotel.GameLogic.World.Tutorial.Actions;
	using HorseHotel.UI;
	using HorseHotel.UI.Dialogs;
	using elbeRo.StateMachine;
	using elbeRo.StateMachine.Actions;
	using elbeRo.StateMachine.Conditions;
	using elbeRo.StateMachine.Parameters;
	using elbeRo.UI.Window;

	[UnityEngine.AddComponentMenu("HorseHotel/Shared/Tutorials/Toggle Countdown Dialog")]
	public sealed class ToggleCountDownDialog : AbstractTutorialAction
	{
        [UnityEngine.SerializeField]
        private BoolParameter stopCountdown;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

            // The value is written to the dialog's singleton and stays in effect after the state
            // ends, until another action sets it again.
            UICountdownDialog.Instance.CountDownStopped = this.stopCountdown.Value;
		}
	}
}
