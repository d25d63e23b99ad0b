// J01-J04: start, play, save and resume, home.
using System.IO;
using HorseHotel.GameLogic.Player;
using Xunit;

namespace HorseHotel.Tests
{
	/// <summary>
	/// Each test drives a fresh Game with text commands through Run and checks the returned screen
	/// text: the open menu first, then its items indented by two spaces.
	/// </summary>
	public class StartAndProgressTests
	{
		[Fact]
		public void J01_StartShowsTheMainMenuWithItsButtons()
		{
			using (Game game = new Game())
			{
				string screen = game.Run("show");

				Assert.StartsWith("menu MainMenu\n", screen);
				foreach (string button in new[] { "Play", "Options", "Shop", "Achievements", "MoreGames" })
				{
					Assert.Contains("  button " + button + "\n", screen);
				}
				Assert.DoesNotContain("menu HUD", screen);
			}
		}

		[Fact]
		public void J02_PlayShowsTheHudAndInitializesANewWorld()
		{
			using (Game game = new Game())
			{
				string screen = game.Run("tap Play", "wait 1", "show");

				Assert.StartsWith("menu HUD\n", screen);
				Assert.DoesNotContain("menu MainMenu", screen);
				// Only the credits and the start of the day field are matched, so any day number
				// passes.
				Assert.Contains("  player credits 0, day ", screen);
				Assert.Contains("  parcel Meadow: locked, price 500\n", screen);
				Assert.Contains("  parcel Paddock: unlocked\n", screen);
				Assert.Contains("  collectible Coin\n", screen);
				// Reads the LocalPlayer singleton, so it depends on Play having set up this game's
				// player.
				Assert.Equal(2, LocalPlayer.Instance.Record.Parcels.Count);
				// The new record must already be in PlayerPrefs.json in this game's data folder
				// after a single wait step.
				Assert.Contains("PlayerRecord", File.ReadAllText(Path.Combine(game.DataPath, "PlayerPrefs.json")));
			}
		}

		[Fact]
		public void J03_CreditsEarnedAreResumedByASecondStart()
		{
			using (Game game = new Game())
			{
				// The 10.000 in the button label matches the 10000 credits asserted below.
				game.Run("tap Play", "wait 1", "gui Console", "gui Player", "gui Add 10.000 Credits");
				Assert.Equal(10000, LocalPlayer.Instance.Record.Credits);

				// After Restart, Play must load the credits saved in the earlier session.
				game.Restart();
				Assert.StartsWith("menu MainMenu\n", game.Run("show"));
				string screen = game.Run("tap Play", "wait 1", "show");

				Assert.Contains("  player credits 10000, day ", screen);
			}
		}

		[Fact]
		public void J04_HomeReturnsToTheMainMenuAndPlayReloads()
		{
			using (Game game = new Game())
			{
				game.Run("tap Play", "wait 1", "gui Console", "gui Player", "gui Add 10.000 Credits");
				string home = game.Run("tap Home", "wait 1", "show");

				Assert.StartsWith("menu MainMenu\n", home);
				Assert.DoesNotContain("menu HUD", home);
				// Going home must leave the player uninitialized, so the next Play reloads the
				// saved record.
				Assert.False(LocalPlayer.Instance.IsInitialized);

				string again = game.Run("tap Play", "wait 1", "show");
				Assert.StartsWith("menu HUD\n", again);
				Assert.Contains("  player credits 10000, day ", again);
			}
		}
	}
}
