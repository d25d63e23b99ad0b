// Stand-in for the Google Play Games SDK: sign-in never authenticates.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public bool IsAuthenticated()
		{
			return false;
		}

		public void Authenticate(Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public void SignOut()
		{
		}
	}
}
