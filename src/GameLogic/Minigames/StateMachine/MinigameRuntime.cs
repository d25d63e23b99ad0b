/*
 * Runs a minigame's state machine for one target and raises started, finished or canceled events
 * when the matching state type is set. The Target setter keeps the target's back-reference in
 * sync. FinishMinigame and CancelMinigame jump to the dedicated end states, then detach the
 * target.
 */
using HorseHotel.GameLogic.Minigames.StateMachine.States;
using elbeRo.StateMachine;

namespace HorseHotel.GameLogic.Minigames.StateMachine
{
	public sealed class MinigameRuntime : StateMachineRuntime
	{
		public event System.Action<MinigameRuntime> OnCanceled;
		public event System.Action<MinigameRuntime> OnFinished;
		public event System.Action<MinigameRuntime> OnStarted;
		
		/// <summary>
		/// Backing field for Target; assign through the property so the target's
		/// CurrentMinigameRuntime stays consistent.
		/// </summary>
		private IMinigameTarget target;
		
		private MinigameSettings minigame;
		
		public MinigameStateMachine MinigameStateMachine
		{
			get
			{
				return this.StateMachine as MinigameStateMachine;
			}
		}
		
		public MinigameSettings MinigameSettingsInstance
		{
			get
			{
				return this.Controller as MinigameSettings;
			}
		}
		
		public IMinigameTarget Target
		{
			get
			{
				return this.target;
			}
			set
			{
				// Reassigning the same target is skipped, so its back-reference is not cleared and
				// set again.
				if (this.target != value)
				{
					if (this.target != null)
					{
						this.target.CurrentMinigameRuntime = null;
					}
					this.target = value;
					if (this.target != null)
					{
						this.target.CurrentMinigameRuntime = this;
					}
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MinigameRuntime"/> class.
		/// </summary>
		/// <param name="minigame">The minigame settings.</param>
		/// <param name="target">The minigame target.</param>
		public MinigameRuntime(MinigameSettings minigame, IMinigameTarget target) : base(minigame)
		{
			// Uses the property rather than the field so the target is linked to this runtime
			// immediately.
			this.Target = target;
			this.minigame = minigame;
		}

		/// <summary>
		/// Finish this minigame.
		/// </summary>
		public void FinishMinigame()
		{
			// The state is set before detaching, so OnFinished handlers still see the target
			// linked to this runtime.
			this.SetState(this.MinigameStateMachine.FinishState);
			if (this.Target != null)
			{
				// Only the target's back-reference is cleared; Target itself still returns the old
				// target.
				this.Target.CurrentMinigameRuntime = null;
			}
		}

		/// <summary>
		/// Cancels this minigame.
		/// </summary>
		public void CancelMinigame()
		{
			this.SetState(this.MinigameStateMachine.CancelState);
			if (this.Target != null)
			{
				this.Target.CurrentMinigameRuntime = null;
			}
		}

		/// <summary>
		/// Sets the state.
		/// </summary>
		/// <param name="state">State.</param>
		public override void SetState(elbeRo.StateMachine.IState state)
		{
			// Events are raised after the base change, and the else-if chain raises at most one
			// event per call.
			base.SetState(state);
			
			if (state is StartState)
			{
				if (this.OnStarted != null)
				{
					this.OnStarted(this);
				}
			}
			else if (state is FinishState)
			{
				if (this.OnFinished != null)
				{
					this.OnFinished(this);
				}
			}
			else if (state is CancelState)
			{
				if (this.OnCanceled != null)
				{
					this.OnCanceled(this);
				}
			}
		}
	}
}
