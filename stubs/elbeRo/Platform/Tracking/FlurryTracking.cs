// Stand-in for the Flurry analytics service, in the maker's framework (elbeRo): keeps the events it is given and sends nothing.
using System.Collections.Generic;
using elbeRo.Singleton;

namespace elbeRo.Platform.Tracking
{
	public class FlurryTracking : MonoBehaviourSingleton<FlurryTracking>
	{
		public class LoggedEvent
		{
			public string Name;
			public Dictionary<string, string> Parameters;
		}

		private readonly List<LoggedEvent> loggedEvents = new List<LoggedEvent>();
		private bool initialized;

		// What was logged, in order.
		public IList<LoggedEvent> LoggedEvents
		{
			get { return loggedEvents; }
		}

		protected override void OnStart()
		{
			base.OnStart();
			initialized = true;
			OnInitialized();
		}

		protected override void OnApplicationQuit()
		{
			base.OnApplicationQuit();
			if (initialized)
			{
				initialized = false;
				OnShutdown();
			}
		}

		protected virtual void OnInitialized()
		{
		}

		protected virtual void OnShutdown()
		{
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			loggedEvents.Add(new LoggedEvent
			{
				Name = eventName,
				Parameters = parameters != null ? new Dictionary<string, string>(parameters) : new Dictionary<string, string>()
			});
		}
	}
}
