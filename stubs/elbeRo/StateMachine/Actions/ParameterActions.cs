// Replacement for the maker's framework (elbeRo): actions that set controller parameters, for the graphs' data.
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Actions
{
	[Serializable]
	public class SetBoolParameter : SerializedAction, IStateMachineAction
	{
		[SerializeField]
		private BoolParameter target = new BoolParameter();
		[SerializeField]
		private bool value;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			target.Value = value;
		}
	}

	// Adds the amount to an int parameter (a counter, e.g. the index of the current trick).
	[Serializable]
	public class AddIntParameter : SerializedAction, IStateMachineAction
	{
		[SerializeField]
		private IntParameter target = new IntParameter();
		[SerializeField]
		private int amount = 1;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			target.Value = target.Value + amount;
		}
	}

	// Adds the amount to a float parameter (e.g. the brush zones done, for the progress dialog).
	[Serializable]
	public class AddFloatParameter : SerializedAction, IStateMachineAction
	{
		[SerializeField]
		private FloatParameter target = new FloatParameter();
		[SerializeField]
		private float amount = 1f;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			target.Value = target.Value + amount;
		}
	}
}
