// Replacement for the maker's framework (elbeRo): runs a state machine: entry, updates, transitions, exit.
using System;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.StateMachine.Conditions;

namespace elbeRo.StateMachine
{
	public class StateMachineRuntime : IStateMachineRuntime, IDisposable
	{
		private StateMachineController controller;
		private SerializedState currentState;
		// Counts state changes, so a change made from inside a hook stops the hooks of the state left.
		private int stateChanges;
		private bool disposed;

		public StateMachineRuntime(StateMachineController controller)
		{
			this.controller = controller.CreateRuntimeCopy();
			this.controller.Runtime = this;
		}

		public IStateMachineController Controller { get { return controller; } }

		public SerializedStateMachine StateMachine { get { return controller.RootGraph; } }

		public IState CurrentState { get { return currentState; } }

		// The object a GameObjectRuntime runs this machine on.
		internal GameObject GameObject { get; set; }

		public virtual void Start(IState initialState = null)
		{
			SetState(initialState ?? StateMachine.EntryState);
		}

		public void Update()
		{
			var state = currentState;
			if (disposed || state == null)
			{
				return;
			}
			int changes = stateChanges;
			var actions = state.Actions;
			for (int i = 0; i < actions.Count; i++)
			{
				if (actions[i] != null)
				{
					actions[i].OnStateUpdated();
				}
				if (changes != stateChanges || disposed)
				{
					return;
				}
			}
			var transitions = state.Transitions;
			for (int i = 0; i < transitions.Count; i++)
			{
				var transition = transitions[i];
				if (transition == null || transition.Destination == null)
				{
					continue;
				}
				bool valid = transition.Validate();
				if (changes != stateChanges || disposed)
				{
					return;
				}
				if (valid)
				{
					for (int j = 0; j < transition.Conditions.Count; j++)
					{
						if (transition.Conditions[j] != null)
						{
							transition.Conditions[j].OnTransitionTaken();
						}
					}
					SetState(transition.Destination);
					return;
				}
			}
			// Conditions update after the transitions are checked, so one that holds for a single update (a swipe) is seen.
			for (int i = 0; i < transitions.Count; i++)
			{
				var conditions = transitions[i] != null ? transitions[i].Conditions : null;
				for (int j = 0; conditions != null && j < conditions.Count; j++)
				{
					if (conditions[j] != null)
					{
						conditions[j].OnStateUpdated();
					}
					if (changes != stateChanges || disposed)
					{
						return;
					}
				}
			}
		}

		public virtual void SetState(IState state)
		{
			if (disposed)
			{
				return;
			}
			var next = Resolve(state);
			var previous = currentState;
			int changes = ++stateChanges;

			if (previous != null)
			{
				Exit(previous, next);
				if (changes != stateChanges || disposed)
				{
					return;
				}
			}

			currentState = next;
			if (next == null)
			{
				return;
			}

			var actions = next.Actions;
			for (int i = 0; i < actions.Count; i++)
			{
				if (actions[i] != null)
				{
					actions[i].OnStateEnter();
				}
				if (changes != stateChanges || disposed)
				{
					return;
				}
			}
			var transitions = next.Transitions;
			for (int i = 0; i < transitions.Count; i++)
			{
				var conditions = transitions[i] != null ? transitions[i].Conditions : null;
				for (int j = 0; conditions != null && j < conditions.Count; j++)
				{
					if (conditions[j] != null)
					{
						conditions[j].OnStateEntered();
					}
					if (changes != stateChanges || disposed)
					{
						return;
					}
				}
			}
		}

		public virtual void Dispose()
		{
			if (disposed)
			{
				return;
			}
			var previous = currentState;
			++stateChanges;
			currentState = null;
			if (previous != null)
			{
				Exit(previous, null);
			}
			disposed = true;
			if (controller.Runtime == this)
			{
				controller.Runtime = null;
			}
		}

		private void Exit(SerializedState state, IState next)
		{
			var actions = state.Actions;
			for (int i = 0; i < actions.Count; i++)
			{
				if (actions[i] != null)
				{
					actions[i].OnStateExit();
				}
			}
			var transitions = state.Transitions;
			for (int i = 0; i < transitions.Count; i++)
			{
				var conditions = transitions[i] != null ? transitions[i].Conditions : null;
				for (int j = 0; conditions != null && j < conditions.Count; j++)
				{
					if (conditions[j] != null)
					{
						conditions[j].OnStateExit();
					}
				}
			}
		}

		// A state of another copy of the same asset (e.g. found on the asset itself) stands for this copy's state.
		private SerializedState Resolve(IState state)
		{
			if (state == null)
			{
				return null;
			}
			var serializedState = state as SerializedState;
			if (serializedState != null && serializedState.ParentStateMachine != null && serializedState.ParentStateMachine.Root == StateMachine)
			{
				return serializedState;
			}
			var found = StateMachine.FindNode(state.UniqueHash);
			var resolved = SerializedStateMachine.ResolveState(found) as SerializedState;
			if (resolved == null)
			{
				Debug.LogError("State not found in " + controller.name + ": " + state.UniqueName);
			}
			return resolved;
		}

		public override string ToString()
		{
			return controller.name + " (" + (currentState != null ? currentState.UniqueName : "no state") + ")";
		}

		public static implicit operator bool(StateMachineRuntime runtime)
		{
			return !ReferenceEquals(runtime, null) && !runtime.disposed;
		}
	}
}
