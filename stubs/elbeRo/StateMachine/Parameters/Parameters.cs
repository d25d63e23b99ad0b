// Replacement for the maker's framework (elbeRo): parameter fields of actions and conditions (a constant, or a controller parameter by name).
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ParameterAttribute : Attribute
	{
		public enum Type
		{
			Constant,
			ParameterReference,
			Both
		}

		public Type AllowedType { get; set; }
	}

	[Serializable]
	public abstract class AbstractParameter
	{
		// Name of the controller parameter this field reads and writes; empty for a constant.
		[SerializeField]
		protected string parameter = "";

		[NonSerialized]
		private StateMachineController controller;

		internal StateMachineController Controller { get { return controller; } set { controller = value; } }

		protected abstract ParameterType ParameterType { get; }

		protected IStateMachineParameter Reference(bool create)
		{
			if (string.IsNullOrEmpty(parameter) || controller == null)
			{
				return null;
			}
			return create ? controller.GetOrAddParameter(parameter, ParameterType) : controller.GetParameter(parameter);
		}
	}

	[Serializable]
	public abstract class AbstractParameter<T> : AbstractParameter
	{
		[SerializeField]
		protected T value;

		public T Value
		{
			get
			{
				var reference = Reference(false);
				return reference != null ? Convert(reference.ObjectValue) : value;
			}
			set
			{
				var reference = Reference(true);
				if (reference != null)
				{
					reference.ObjectValue = value;
				}
				else
				{
					this.value = value;
				}
			}
		}

		protected virtual T Convert(object objectValue)
		{
			if (objectValue is T)
			{
				return (T)objectValue;
			}
			if (objectValue is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)) && !(objectValue is string))
			{
				return (T)System.Convert.ChangeType(objectValue, typeof(T));
			}
			return default(T);
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty(parameter) ? "" + Value : parameter + " = " + Value;
		}
	}

	[Serializable]
	public class BoolParameter : AbstractParameter<bool>
	{
		protected override ParameterType ParameterType { get { return ParameterType.Bool; } }
		public static implicit operator bool(BoolParameter parameter) { return !ReferenceEquals(parameter, null) && parameter.Value; }
		public static implicit operator BoolParameter(bool value) { return new BoolParameter { value = value }; }
	}

	[Serializable]
	public class TriggerParameter : AbstractParameter<bool>
	{
		protected override ParameterType ParameterType { get { return ParameterType.Trigger; } }
		public static implicit operator bool(TriggerParameter parameter) { return !ReferenceEquals(parameter, null) && parameter.Value; }
	}

	[Serializable]
	public class IntParameter : AbstractParameter<int>
	{
		protected override ParameterType ParameterType { get { return ParameterType.Int; } }
		public static implicit operator int(IntParameter parameter) { return ReferenceEquals(parameter, null) ? 0 : parameter.Value; }
		public static implicit operator IntParameter(int value) { return new IntParameter { value = value }; }
	}

	[Serializable]
	public class FloatParameter : AbstractParameter<float>
	{
		protected override ParameterType ParameterType { get { return ParameterType.Float; } }
		public static implicit operator float(FloatParameter parameter) { return ReferenceEquals(parameter, null) ? 0f : parameter.Value; }
		public static implicit operator FloatParameter(float value) { return new FloatParameter { value = value }; }
	}

	[Serializable]
	public class StringParameter : AbstractParameter<string>
	{
		public StringParameter() { value = ""; }
		protected override ParameterType ParameterType { get { return ParameterType.String; } }
		protected override string Convert(object objectValue) { return objectValue != null ? objectValue.ToString() : null; }
		public static implicit operator string(StringParameter parameter) { return ReferenceEquals(parameter, null) ? null : parameter.Value; }
		public static implicit operator StringParameter(string value) { return new StringParameter { value = value }; }
	}

	[Serializable]
	public class Vector2Parameter : AbstractParameter<Vector2>
	{
		protected override ParameterType ParameterType { get { return ParameterType.Vector2; } }
		protected override Vector2 Convert(object objectValue) { return objectValue is Vector3 ? (Vector2)(Vector3)objectValue : base.Convert(objectValue); }
		public static implicit operator Vector2(Vector2Parameter parameter) { return ReferenceEquals(parameter, null) ? Vector2.zero : parameter.Value; }
		public static implicit operator Vector2Parameter(Vector2 value) { return new Vector2Parameter { value = value }; }
	}

	[Serializable]
	public class Vector3Parameter : AbstractParameter<Vector3>
	{
		protected override ParameterType ParameterType { get { return ParameterType.Vector3; } }
		protected override Vector3 Convert(object objectValue) { return objectValue is Vector2 ? (Vector3)(Vector2)objectValue : base.Convert(objectValue); }
		public static implicit operator Vector3(Vector3Parameter parameter) { return ReferenceEquals(parameter, null) ? Vector3.zero : parameter.Value; }
		public static implicit operator Vector3Parameter(Vector3 value) { return new Vector3Parameter { value = value }; }
	}

	[Serializable]
	public class QuaternionParameter : AbstractParameter<Quaternion>
	{
		public QuaternionParameter() { value = Quaternion.identity; }
		protected override ParameterType ParameterType { get { return ParameterType.Quaternion; } }
		public static implicit operator Quaternion(QuaternionParameter parameter) { return ReferenceEquals(parameter, null) ? Quaternion.identity : parameter.Value; }
		public static implicit operator QuaternionParameter(Quaternion value) { return new QuaternionParameter { value = value }; }
	}

	[Serializable]
	public class GameObjectParameter : AbstractParameter<GameObject>
	{
		protected override ParameterType ParameterType { get { return ParameterType.GameObject; } }
		protected override GameObject Convert(object objectValue)
		{
			var component = objectValue as Component;
			return component != null ? component.gameObject : objectValue as GameObject;
		}
		public static implicit operator GameObject(GameObjectParameter parameter) { return ReferenceEquals(parameter, null) ? null : parameter.Value; }
		public static implicit operator GameObjectParameter(GameObject value) { return new GameObjectParameter { value = value }; }
	}

	[Serializable]
	public class ObjectParameter : AbstractParameter<UnityEngine.Object>
	{
		protected override ParameterType ParameterType { get { return ParameterType.Object; } }
		public static implicit operator UnityEngine.Object(ObjectParameter parameter) { return ReferenceEquals(parameter, null) ? null : parameter.Value; }
	}

	// Any runtime object (records, lists, queues, components); never stored in data.
	[Serializable]
	public class InstanceParameter : AbstractParameter
	{
		[NonSerialized]
		private object value;

		protected override ParameterType ParameterType { get { return ParameterType.Instance; } }

		public object Value
		{
			get
			{
				var reference = Reference(false);
				return reference != null ? reference.ObjectValue : value;
			}
			set
			{
				var reference = Reference(true);
				if (reference != null)
				{
					reference.ObjectValue = value;
				}
				else
				{
					this.value = value;
				}
			}
		}

		public override string ToString()
		{
			return parameter + " = " + Value;
		}
	}
}
