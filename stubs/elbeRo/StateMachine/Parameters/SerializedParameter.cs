// Replacement for the maker's framework (elbeRo): a controller's named parameter (type, default, runtime value).
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	public interface IStateMachineParameter
	{
		string Name { get; }
		ParameterType Type { get; }
		object ObjectValue { get; set; }
	}

	public enum ParameterType
	{
		Bool,
		Int,
		Float,
		String,
		Vector2,
		Vector3,
		Quaternion,
		GameObject,
		Object,
		Instance,
		Trigger
	}

	[Serializable]
	public class SerializedParameter : IStateMachineParameter
	{
		public string name = "";

		[SerializeField]
		private ParameterType type = ParameterType.Instance;

		// Defaults, by type.
		[SerializeField]
		private bool boolValue;
		[SerializeField]
		private int intValue;
		[SerializeField]
		private float floatValue;
		[SerializeField]
		private string stringValue = "";
		[SerializeField]
		private Vector3 vectorValue;
		[SerializeField]
		private UnityEngine.Object objectValue;

		[NonSerialized]
		private bool hasValue;
		[NonSerialized]
		private object value;

		public SerializedParameter()
		{
		}

		internal SerializedParameter(string name, ParameterType type)
		{
			this.name = name;
			this.type = type;
		}

		public string Name { get { return name; } }

		public ParameterType Type { get { return type; } }

		public object ObjectValue
		{
			get { return hasValue ? value : DefaultValue; }
			set { this.value = value; hasValue = true; }
		}

		public object DefaultValue
		{
			get
			{
				switch (type)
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
					case ParameterType.Vector2:
						return new Vector2(vectorValue.x, vectorValue.y);
					case ParameterType.Vector3:
						return vectorValue;
					case ParameterType.Quaternion:
						return Quaternion.identity;
					case ParameterType.GameObject:
					case ParameterType.Object:
						return objectValue;
					default:
						return null;
				}
			}
		}

		public static implicit operator bool(SerializedParameter parameter)
		{
			return !ReferenceEquals(parameter, null);
		}
	}
}
