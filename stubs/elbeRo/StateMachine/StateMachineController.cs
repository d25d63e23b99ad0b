// Replacement for the maker's framework (elbeRo): a state machine asset (parameters and root graph); each run works on its own copy.
using System;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine
{
	public class StateMachineController : ScriptableObject, IStateMachineController
	{
		[SerializeField]
		protected List<SerializedParameter> parameters = new List<SerializedParameter>();

		[SerializeField]
		protected SerializedStateMachine rootGraph = new SerializedStateMachine();

		[NonSerialized]
		private StateMachineRuntime runtime;

		public virtual string Id { get { return name; } }

		// The runtime running this copy of the asset.
		public StateMachineRuntime Runtime { get { return runtime; } internal set { runtime = value; } }

		internal SerializedStateMachine RootGraph { get { return rootGraph; } }

		internal List<SerializedParameter> Parameters { get { return parameters; } }

		public IStateMachineParameter GetParameter(string name)
		{
			for (int i = 0; i < parameters.Count; i++)
			{
				if (parameters[i] != null && parameters[i].name == name)
				{
					return parameters[i];
				}
			}
			return null;
		}

		// A parameter an action writes without the asset declaring it is added.
		internal IStateMachineParameter GetOrAddParameter(string name, ParameterType type)
		{
			var parameter = GetParameter(name);
			if (parameter == null)
			{
				var added = new SerializedParameter(name, type);
				parameters.Add(added);
				parameter = added;
			}
			return parameter;
		}

		public void SetTrigger(string name)
		{
			GetOrAddParameter(name, ParameterType.Trigger).ObjectValue = true;
		}

		public void SetBool(string name, bool value)
		{
			GetOrAddParameter(name, ParameterType.Bool).ObjectValue = value;
		}

		public bool GetBool(string name)
		{
			var parameter = GetParameter(name);
			return parameter != null && parameter.ObjectValue is bool && (bool)parameter.ObjectValue;
		}

		public object GetObject(string name)
		{
			var parameter = GetParameter(name);
			return parameter != null ? parameter.ObjectValue : null;
		}

		// Takes the values of a saved run.
		public void InitializeParameters(List<StateMachineRecordParameter> values)
		{
			if (values == null)
			{
				return;
			}
			for (int i = 0; i < values.Count; i++)
			{
				var parameter = GetParameter(values[i].Name);
				if (parameter != null)
				{
					parameter.ObjectValue = values[i].GetValue(parameter.Type);
				}
			}
		}

		// A copy of this asset for one run: fresh graph, actions, conditions and parameter values.
		internal StateMachineController CreateRuntimeCopy()
		{
			var copy = (StateMachineController)ScriptableObject.CreateInstance(GetType());
			StateMachineUtils.CopySerializedFields(this, copy, typeof(StateMachineController));
			copy.name = name;
			copy.rootGraph.Link(copy);
			return copy;
		}
	}
}
