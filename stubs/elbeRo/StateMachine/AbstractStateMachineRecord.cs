// Replacement for the maker's framework (elbeRo): a saved run of a state machine (current state hash and parameter values).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Serialization;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine
{
	[Serializable]
	[DataContract]
	public class StateMachineRecordParameter
	{
		[SerializeField]
		[DataMember]
		private string name;
		[SerializeField]
		[DataMember]
		private ParameterType type;
		[SerializeField]
		[DataMember]
		private bool boolValue;
		[SerializeField]
		[DataMember]
		private int intValue;
		[SerializeField]
		[DataMember]
		private float floatValue;
		[SerializeField]
		[DataMember]
		private string stringValue;

		public StateMachineRecordParameter(IStateMachineParameter parameter)
		{
			name = parameter.Name;
			type = parameter.Type;
			var value = parameter.ObjectValue;
			boolValue = value is bool && (bool)value;
			intValue = value is int ? (int)value : 0;
			floatValue = value is float ? (float)value : 0f;
			stringValue = value as string;
		}

		public string Name { get { return name; } }

		public ParameterType Type { get { return type; } }

		public object GetValue(ParameterType asType)
		{
			switch (asType)
			{
				case ParameterType.Bool:
				case ParameterType.Trigger:
					return boolValue;
				case ParameterType.Int:
					return intValue;
				case ParameterType.Float:
					return floatValue;
				case ParameterType.String:
					return stringValue;
				default:
					return null;
			}
		}

		// The parameter kinds a record can keep.
		internal static bool CanSave(ParameterType type)
		{
			return type == ParameterType.Bool || type == ParameterType.Trigger || type == ParameterType.Int
				|| type == ParameterType.Float || type == ParameterType.String;
		}
	}

	[Serializable]
	[DataContract]
	public abstract class AbstractStateMachineRecord : SerializedUnique
	{
		[SerializeField]
		[DataMember]
		private int currentStateUniqueHash;

		[SerializeField]
		[DataMember]
		private List<StateMachineRecordParameter> parameters = new List<StateMachineRecordParameter>();

		protected AbstractStateMachineRecord(IStateMachineController controller)
		{
		}

		public int CurrentStateUniqueHash { get { return currentStateUniqueHash; } }

		public List<StateMachineRecordParameter> Parameters
		{
			get { return parameters ?? (parameters = new List<StateMachineRecordParameter>()); }
		}

		// The controller of the running copy, whose parameter values the record takes.
		public virtual IStateMachineController GetController()
		{
			return null;
		}

		// Keeps the state (by hash) and the running controller's parameter values as they are now.
		public virtual void SetState(IState state)
		{
			currentStateUniqueHash = state != null ? state.UniqueHash : 0;
			var controller = GetController() as StateMachineController;
			if (controller != null)
			{
				Parameters.Clear();
				var all = controller.Parameters;
				for (int i = 0; i < all.Count; i++)
				{
					if (all[i] != null && StateMachineRecordParameter.CanSave(all[i].Type))
					{
						Parameters.Add(new StateMachineRecordParameter(all[i]));
					}
				}
			}
		}

		// The running controller's value, or the saved one.
		public bool GetBool(string name)
		{
			var controller = GetController() as StateMachineController;
			if (controller != null)
			{
				return controller.GetBool(name);
			}
			var saved = Parameters.Find(p => p.Name == name);
			return saved != null && (bool)saved.GetValue(ParameterType.Bool);
		}
	}
}
