// Stand-in for the Unity engine: Rigidbody2D, only its spin: angular velocity and angular drag turn the transform each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		static bool stepping;

		// Plain fields named as Unity's properties, so data and copies carry them.
		public bool isKinematic;
		// Degrees per second about z.
		public float angularVelocity;
		public float angularDrag = 0.05f;

		public Rigidbody2D()
		{
			if (!stepping)
			{
				stepping = true;
				EngineLoop.BeforeUpdate += Step;
				EngineLoop.Resetting += () => bodies.Clear();
			}
			bodies.Add(this);
		}

		// Degrees about z.
		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { SetAngle(value); }
		}

		public void MoveRotation(float angle)
		{
			SetAngle(angle);
		}

		void SetAngle(float angle)
		{
			Vector3 euler = transform.eulerAngles;
			transform.rotation = Quaternion.Euler(euler.x, euler.y, angle);
		}

		// As Box2D: a dynamic body's spin is damped by 1 / (1 + dt * drag), then every body turns by its spin (scaled time).
		static void Step(float scaledDeltaTime)
		{
			float deltaTime = Time.deltaTime;
			bodies.RemoveAll(body => body == null);
			foreach (Rigidbody2D body in bodies.ToArray())
			{
				if (!body.gameObject.activeInHierarchy) continue;
				if (!body.isKinematic) body.angularVelocity *= 1f / (1f + deltaTime * body.angularDrag);
				if (body.angularVelocity != 0f) body.SetAngle(body.rotation + body.angularVelocity * deltaTime);
			}
		}
	}
}
