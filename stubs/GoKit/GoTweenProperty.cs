// Stand-in for the GoKit tween SDK: what a tween changes on its target (a named property, a shake, a path).
using System;
using System.Reflection;
using UnityEngine;

internal abstract class GoTweenProperty
{
	// A fresh copy for each tween, so one config can start several tweens.
	public GoTweenProperty Copy()
	{
		return (GoTweenProperty)MemberwiseClone();
	}

	// Reads the start values from the target when the tween begins.
	public abstract void Prepare(object target);

	// Sets the target for the linear time fraction t (0..1) and its eased value.
	public abstract void Apply(object target, float t, float eased);

	protected static PropertyInfo FindProperty(object target, string name)
	{
		PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		if (property == null || !property.CanRead || !property.CanWrite)
		{
			throw new ArgumentException("GoKit: " + target.GetType().Name + " has no read/write property '" + name + "'");
		}
		return property;
	}

	// Values as plain components: Vector3 and Color.
	protected static float[] ToComponents(object value)
	{
		if (value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return new[] { v.x, v.y, v.z };
		}
		if (value is Color)
		{
			Color c = (Color)value;
			return new[] { c.r, c.g, c.b, c.a };
		}
		throw new ArgumentException("GoKit: cannot tween a value of type " + (value == null ? "null" : value.GetType().Name));
	}

	protected static object FromComponents(Type type, float[] c)
	{
		if (type == typeof(Vector3))
		{
			return new Vector3(c[0], c[1], c[2]);
		}
		return new Color(c[0], c[1], c[2], c[3]);
	}
}

// Tweens a Vector3 or Color property of the target by name (position, localPosition, localScale, color).
internal sealed class GoValueProperty : GoTweenProperty
{
	private readonly string propertyName;
	private readonly object endValue;
	private readonly bool isRelative;
	private PropertyInfo property;
	private float[] start;
	private float[] end;

	public GoValueProperty(string propertyName, object endValue, bool isRelative)
	{
		this.propertyName = propertyName;
		this.endValue = endValue;
		this.isRelative = isRelative;
	}

	public override void Prepare(object target)
	{
		property = FindProperty(target, propertyName);
		start = ToComponents(property.GetValue(target));
		float[] given = ToComponents(endValue);
		end = new float[start.Length];
		for (int i = 0; i < start.Length; i++)
		{
			end[i] = isRelative ? start[i] + given[i] : given[i];
		}
	}

	public override void Apply(object target, float t, float eased)
	{
		float[] value = new float[start.Length];
		for (int i = 0; i < start.Length; i++)
		{
			value[i] = start[i] + (end[i] - start[i]) * eased;
		}
		property.SetValue(target, FromComponents(property.PropertyType, value));
	}
}

// Tweens a Quaternion property (rotation, localRotation) of the target.
internal sealed class GoQuaternionProperty : GoTweenProperty
{
	private readonly string propertyName;
	private readonly Quaternion end;
	private PropertyInfo property;
	private Quaternion start;

	public GoQuaternionProperty(string propertyName, Quaternion end)
	{
		this.propertyName = propertyName;
		this.end = end;
	}

	public override void Prepare(object target)
	{
		property = FindProperty(target, propertyName);
		start = (Quaternion)property.GetValue(target);
	}

	public override void Apply(object target, float t, float eased)
	{
		property.SetValue(target, Quaternion.Lerp(start, end, eased));
	}
}

// Shakes the position, scale and/or euler angles of a transform around their start values. The shake
// shrinks over the tween and rests at the start values at both ends.
internal sealed class GoShakeProperty : GoTweenProperty
{
	private readonly Vector3 magnitude;
	private readonly GoShakeType shakeType;
	private Vector3 startPosition;
	private Vector3 startScale;
	private Quaternion startRotation;

	public GoShakeProperty(Vector3 magnitude, GoShakeType shakeType)
	{
		this.magnitude = magnitude;
		this.shakeType = shakeType;
	}

	public override void Prepare(object target)
	{
		Transform transform = (Transform)target;
		startPosition = transform.localPosition;
		startScale = transform.localScale;
		startRotation = transform.localRotation;
	}

	public override void Apply(object target, float t, float eased)
	{
		Transform transform = (Transform)target;
		float falloff = t <= 0f || t >= 1f ? 0f : 1f - t;
		if ((shakeType & GoShakeType.Position) != 0)
		{
			transform.localPosition = startPosition + RandomOffset(falloff);
		}
		if ((shakeType & GoShakeType.Scale) != 0)
		{
			transform.localScale = startScale + RandomOffset(falloff);
		}
		if ((shakeType & GoShakeType.Eulers) != 0)
		{
			transform.localRotation = startRotation * Quaternion.Euler(RandomOffset(falloff));
		}
	}

	private Vector3 RandomOffset(float falloff)
	{
		if (falloff == 0f)
		{
			return Vector3.zero;
		}
		return new Vector3(
			UnityEngine.Random.Range(-1f, 1f) * magnitude.x * falloff,
			UnityEngine.Random.Range(-1f, 1f) * magnitude.y * falloff,
			UnityEngine.Random.Range(-1f, 1f) * magnitude.z * falloff);
	}
}

// Moves a transform's position or localPosition along a spline.
internal sealed class GoPathProperty : GoTweenProperty
{
	private readonly GoSpline path;
	private readonly bool isRelative;
	private readonly bool useLocalPosition;
	private Vector3 start;

	public GoPathProperty(GoSpline path, bool isRelative, bool useLocalPosition)
	{
		this.path = path;
		this.isRelative = isRelative;
		this.useLocalPosition = useLocalPosition;
	}

	public override void Prepare(object target)
	{
		Transform transform = (Transform)target;
		start = useLocalPosition ? transform.localPosition : transform.position;
	}

	public override void Apply(object target, float t, float eased)
	{
		Vector3 point = path.GetPoint(eased);
		if (isRelative)
		{
			point = new Vector3(start.x + point.x, start.y + point.y, start.z + point.z);
		}
		Transform transform = (Transform)target;
		if (useLocalPosition)
		{
			transform.localPosition = point;
		}
		else
		{
			transform.position = point;
		}
	}
}
