/*
 * Running instance of a tutorial state machine tied to its record. On start it restores parameters
 * and the saved state from the record, and it passes each state change to the record, which keeps
 * only saved states.
 */
namespace HorseHotel.GameLogic.Tutorial
{
	using elbeRo.StateMachine;

	public class TutorialRuntime : StateMachineRuntime
	{
		private TutorialRecord record;
		/// <summary>
		/// Keeps the link in both directions: the old record's Runtime is cleared and the new
		/// record's Runtime points here; assigning the same record does nothing.
		/// </summary>
		public TutorialRecord Record { get { return record; } private set { if(record != value) { if(record != null) { record.Runtime = null; } record = value; if(record != null) { record.Runtime = this; } } } }
		public TutorialStateMachine TutorialStateMachine { get { return this.StateMachine as TutorialStateMachine; } }
		public TutorialStateMachineController Tutorial { get; private set; }

		public TutorialRuntime(TutorialStateMachineController tutorial, TutorialRecord record) : base(tutorial)
		{
			Record = record;
			Tutorial = Controller as TutorialStateMachineController;
			if(Record != null)
			{
				(Controller as StateMachineController).InitializeParameters(record.Parameters);
			}
		}

		public override void Start(IState initialState = null)
		{
			// A hash of zero means no saved state; an unknown hash logs a warning and falls back
			// to the initial state.
			if (Record.CurrentStateUniqueHash != 0)
			{
				IState state = this.StateMachine.FindNode(Record.CurrentStateUniqueHash) as IState;
				if (state != null)
				{
					base.Start(state);
					return;
				}
				UnityEngine.Debug.LogWarning("Can not find saved quest state of hash " + Record.CurrentStateUniqueHash);
			}
			base.Start(initialState);
		}
		public override void SetState(IState state)
		{
			Record.SetState(state as SerializedState);
			base.SetState(state);
		}

		public override void Dispose()
		{
			base.Dispose();
			Record = null;
		}
	}
}
