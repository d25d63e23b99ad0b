// Replacement for the maker's framework (elbeRo): the framework's own events.
using UnityEngine;

namespace elbeRo.EventSystems.Events
{
	/// <summary>Base of the game's events.</summary>
	public abstract class GameEvent : Event
	{
	}

	/// <summary>Sent by PlayerPrefsManager after the stored prefs were saved or deleted.</summary>
	public sealed class PlayerPrefsEvent : Event
	{
	}

	/// <summary>Sent when Application.internetReachability changes.</summary>
	public sealed class NetworkReachabilityEvent : Event
	{
		public NetworkReachability Reachability { get; set; }

		public override void OnReturnedToPool()
		{
			base.OnReturnedToPool();
			Reachability = NetworkReachability.NotReachable;
		}
	}

	/// <summary>Started by the EventSystem: watches Application.internetReachability once a frame and sends a NetworkReachabilityEvent when it changes.</summary>
	public static class NetworkReachabilityMonitor
	{
		private static NetworkReachability last;
		private static bool started;

		static NetworkReachabilityMonitor()
		{
			EngineLoop.Resetting += () =>
			{
				EngineLoop.BeforeUpdate -= Check;
				started = false;
			};
		}

		public static void Start()
		{
			if (started) return;
			started = true;
			last = Application.internetReachability;
			EngineLoop.BeforeUpdate += Check;
		}

		private static void Check(float deltaTime)
		{
			NetworkReachability current = Application.internetReachability;
			if (current == last) return;

			last = current;
			EventSystem.Instance.SendEvent<NetworkReachabilityEvent>(e => e.Reachability = current);
		}
	}
}
