// Stand-in for the CrossPromo SDK (more-games panel): keeps the options and state it is given, fetches and shows nothing.
using UnityEngine;

namespace CrossPromo
{
	public enum PlatformID
	{
		Android
	}

	public enum State
	{
		Notification,
		MoreGames
	}

	public class Options
	{
		public PlatformID platform;
		public string id;
		public string language;
		public bool parentalMode;
		public string textStartButton;
		public string textTitleBanner;
		public string textParentPopup;
		public string textParentButton;
		public Font fontStartButton;
		public Font fontStartButtonCounter;
		public Font fontParentPopup;
		public Font fontParentButton;
		public Font fontParentCounter;
		public Font fontTitleBanner;
		public bool setCanvasOrder;
		public int canvasOrderFull;
		public int canvasOrderStandard;
		// Seconds between fetches of the game list.
		public float refreshInterval;
		public string urlFacebookBrowser;
		public string urlFacebookApp;
		public string pathSaveFile;
	}

	public static class CrossPromo
	{
		private static bool hooked;

		public static Options CurrentOptions { get; private set; }

		public static State CurrentState { get; private set; }

		// The panel would show games fetched from the network; the stand-in has none, so nothing is ever shown.
		public static bool IsVisible
		{
			get { return false; }
		}

		public static void Init(Options options)
		{
			if (!hooked)
			{
				hooked = true;
				EngineLoop.Resetting += Reset;
			}
			CurrentOptions = options;
		}

		public static void SetState(State state)
		{
			CurrentState = state;
		}

		private static void Reset()
		{
			CurrentOptions = null;
			CurrentState = State.Notification;
			EngineLoop.Resetting -= Reset;
			hooked = false;
		}
	}
}
