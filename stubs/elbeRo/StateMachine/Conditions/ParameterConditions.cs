// Replacement for the maker's framework (elbeRo): conditions on controller parameters and time, for the graphs' data.
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Conditions
{
	// Passes while the trigger is set; taking the transition resets it.
	[Serializable]
	public class TriggerCondition : SerializedCondition, IStateMachineCondition
	{
		[SerializeField]
		private TriggerParameter trigger = new TriggerParameter();

		public override bool Validate()
		{
			return base.Validate() && trigger.Value;
		}

		internal override void OnTransitionTaken()
		{
			trigger.Value = false;
		}
	}

	[Serializable]
	public class BoolCondition : SerializedCondition, IStateMachineCondition
	{
		[SerializeField]
		private BoolParameter value = new BoolParameter();
		[SerializeField]
		private bool equals = true;

		public override bool Validate()
		{
			return base.Validate() && value.Value == equals;
		}
	}

	[Serializable]
	public class IntCondition : SerializedCondition, IStateMachineCondition
	{
		[SerializeField]
		private IntParameter value = new IntParameter();
		[SerializeField]
		private Comparer comparer = Comparer.Equal;
		[SerializeField]
		private IntParameter other = new IntParameter();

		public override bool Validate()
		{
			return base.Validate() && StateMachineUtils.CompareFloat(value.Value, other.Value, comparer);
		}
	}

	[Serializable]
	public class FloatCondition : SerializedCondition, IStateMachineCondition
	{
		[SerializeField]
		private FloatParameter value = new FloatParameter();
		[SerializeField]
		private Comparer comparer = Comparer.GreaterOrEqual;
		[SerializeField]
		private FloatParameter other = new FloatParameter();

		public override bool Validate()
		{
			return base.Validate() && StateMachineUtils.CompareFloat(value.Value, other.Value, comparer);
		}
	}

	// Passes once the source state has been updated for the given seconds of game time.
	[Serializable]
	public class TimeCondition : SerializedCondition, IStateMachineCondition
	{
		[SerializeField]
		private FloatParameter seconds = new FloatParameter();

		[NonSerialized]
		private float elapsed;

		public override void OnStateEntered()
		{
			base.OnStateEntered();
			elapsed = 0f;
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();
			elapsed += Time.deltaTime;
		}

		public override bool Validate()
		{
			return base.Validate() && elapsed >= seconds.Value;
		}
	}
}
