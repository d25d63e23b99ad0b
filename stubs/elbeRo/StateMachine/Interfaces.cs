// Replacement for the maker's framework (elbeRo): state machine interfaces.
using System;

namespace elbeRo.StateMachine
{
	public interface IState
	{
		string Name { get; }
		string UniqueName { get; }
		int UniqueHash { get; }
		int NumActions { get; }
		IAction GetActionAt(int index);
	}

	public interface ITransition
	{
		IState Source { get; }
		IState Destination { get; }
	}

	public interface IAction
	{
		void OnStateEnter();
		void OnStateUpdated();
		void OnStateExit();
	}

	// Marker: an action any state machine accepts.
	public interface IStateMachineAction
	{
	}

	public interface IStateMachineController
	{
		string Id { get; }
		void SetTrigger(string name);
		Parameters.IStateMachineParameter GetParameter(string name);
	}

	public interface IStateMachineRuntime
	{
		IStateMachineController Controller { get; }
		SerializedStateMachine StateMachine { get; }
		IState CurrentState { get; }
		void Start(IState initialState = null);
		void Update();
		void SetState(IState state);
	}
}
