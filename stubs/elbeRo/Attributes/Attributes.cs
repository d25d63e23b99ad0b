// Replacement for the maker's framework (elbeRo): inspector attributes (editor drawers only; no behaviour at run time).
using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class PreviewAttribute : PropertyAttribute
	{
		public readonly Type Type;
		public PreviewAttribute(Type type) { Type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class AnimatorParameterAttribute : PropertyAttribute
	{
		public readonly AnimatorControllerParameterType ParameterType;
		/// <summary>Name of the field holding the Animator; empty means the component's own.</summary>
		public string Target;
		public AnimatorParameterAttribute(AnimatorControllerParameterType parameterType) { ParameterType = parameterType; }
	}

	/// <summary>Like Unity's DisallowMultipleComponent, but counts every component derived from the given base type.</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class DisallowMultipleComponentAttribute : Attribute
	{
		public readonly Type BaseType;
		public DisallowMultipleComponentAttribute(Type baseType) { BaseType = baseType; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class EnumFlagMaskAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class ClampAttribute : PropertyAttribute
	{
		public readonly float Min;
		public readonly float Max;
		public ClampAttribute(float min, float max) { Min = min; Max = max; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class PositiveAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class LocalizedStringAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HideIfAttribute : PropertyAttribute
	{
		public readonly string FieldName;
		public readonly bool Value;
		public HideIfAttribute(string fieldName, bool value) { FieldName = fieldName; Value = value; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MinMaxRangeAttribute : PropertyAttribute
	{
		public readonly float Min;
		public readonly float Max;
		public MinMaxRangeAttribute(float min, float max) { Min = min; Max = max; }
	}

	/// <summary>A float field holding seconds, drawn as a time span.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class TimeSpanAttribute : PropertyAttribute { }

	/// <summary>A string field filled with a new unique id.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class GuidAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class StringPopupAttribute : PropertyAttribute
	{
		public readonly string[] Options;
		public StringPopupAttribute(params string[] options) { Options = options; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableListAttribute : PropertyAttribute
	{
		public readonly bool Draggable;
		public readonly bool DisplayHeader;
		public readonly bool DisplayAddButton;
		public readonly bool DisplayRemoveButton;
		public ReorderableListAttribute(bool draggable, bool displayHeader, bool displayAddButton, bool displayRemoveButton)
		{
			Draggable = draggable;
			DisplayHeader = displayHeader;
			DisplayAddButton = displayAddButton;
			DisplayRemoveButton = displayRemoveButton;
		}
	}

	/// <summary>A string field naming a window (menu or dialog) under the MenuManager.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class WindowFieldAttribute : PropertyAttribute { }

	/// <summary>An int field holding a navigation area mask.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class AreaMaskAttribute : PropertyAttribute { }
}
