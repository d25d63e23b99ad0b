// Stand-in for the Unity engine: navigation on a flat walkable plane at y = 0; agents walk straight to their destination each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
		public Vector3 normal;
		public float distance;
		public int mask;
		public bool hit;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		// The nearest walkable point is the source projected onto the plane y = 0, if that is within maxDistance.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			float distance = Mathf.Abs(sourcePosition.y);
			hit = new NavMeshHit();
			if (distance > maxDistance)
			{
				hit.position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
				hit.distance = float.PositiveInfinity;
				return false;
			}
			hit.position = new Vector3(sourcePosition.x, 0f, sourcePosition.z);
			hit.normal = Vector3.up;
			hit.distance = distance;
			hit.mask = 1;
			hit.hit = true;
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		public float stoppingDistance;
		public bool updateRotation = true;

		[NonSerialized] Vector3 target;
		[NonSerialized] bool pathSet;
		[NonSerialized] Vector3 currentVelocity;

		static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();

		static NavMeshAgent()
		{
			EngineLoop.BeforeUpdate += Tick;
			EngineLoop.Resetting += () => agents.Clear();
		}

		public bool pathPending { get { return false; } }
		public Vector3 velocity { get { return currentVelocity; } }

		public Vector3 destination
		{
			get { return pathSet ? target : transform.position; }
			set { SetDestination(value); }
		}

		public float remainingDistance
		{
			get { return pathSet ? Vector3.Distance(transform.position, target) : 0f; }
		}

		public bool SetDestination(Vector3 target)
		{
			this.target = new Vector3(target.x, 0f, target.z);
			pathSet = true;
			if (!agents.Contains(this)) agents.Add(this);
			return true;
		}

		static void Tick(float deltaTime)
		{
			agents.RemoveAll(agent => agent == null);
			foreach (NavMeshAgent agent in agents.ToArray())
			{
				if (!agent.enabled || !agent.gameObject.activeInHierarchy) continue;
				agent.Walk(deltaTime);
			}
		}

		// Straight at the destination with the agent's speed, stopping stoppingDistance short; turns toward it at angularSpeed.
		void Walk(float deltaTime)
		{
			currentVelocity = Vector3.zero;
			if (!pathSet) return;
			Vector3 position = transform.position;
			Vector3 toTarget = target - position;
			float distance = toTarget.magnitude;
			float left = distance - stoppingDistance;
			if (left <= 0f || distance <= 0f) return;
			Vector3 direction = toTarget / distance;
			// The last step ends a hair inside the stopping distance, so remainingDistance <= stoppingDistance holds on arrival.
			float step = Mathf.Min(speed * deltaTime, left + 0.001f);
			transform.position = position + direction * step;
			if (deltaTime > 0f) currentVelocity = direction * (step / deltaTime);
			Vector3 flat = new Vector3(direction.x, 0f, direction.z);
			if (updateRotation && flat.sqrMagnitude > 0f)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * deltaTime);
		}
	}

	public class NavMeshObstacle : Behaviour
	{
	}
}
