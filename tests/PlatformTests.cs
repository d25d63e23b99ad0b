// J08, J09, J28-J35: shop, daily spin, platform services and developer tools.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CrossPromo;
using elbeRo.Localization;
using elbeRo.Platform.IAP;
using elbeRo.Platform.Tracking;
using Facebook.Unity;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;
using HorseHotel.Platform.Ads;
using HorseHotel.Platform.Social.Achievements;
using UnityEngine;
using Xunit;

namespace HorseHotel.Tests
{
	/// <summary>
	/// Each test drives a new Game through its text commands (tap, wait, gui, cmd, path, drag,
	/// show) and checks the returned screen text, the player's record, the prefs file or static
	/// platform state.
	/// </summary>
	public class PlatformTests
	{
		// A fast swipe round the wheel, which sits in the middle of the screen.
		const string Swipe = "path 580,960 568,988 540,1000 512,988 500,960 512,932 540,920 568,932 580,960";

		// The stable cared for, then the next day through the Hotel page; what the screen shows after.
		static string CycleDay(Game game)
		{
			// Water, food and dirt are handled directly on the record's stable before the day is
			// forced, because J34 shows a forced cycle is refused while the stable lacks care,
			// leaving Days unchanged.
			LocalPlayer player = LocalPlayer.Instance;
			player.GiveWater(player.Record.Stable);
			player.GiveFood(player.Record.Stable);
			player.RemoveDirt(player.Record.Stable);
			// The eight-second wait lets the day transition finish, so the returned "show" text
			// holds whatever dialogs the new day opened.
			return game.Run("gui Console", "gui Hotel", "gui Force Cycle Day", "gui Console", "wait 8", "show");
		}

		/// <summary>
		/// Returns the whole prefs file as text, so callers test it with substring checks on keys
		/// and values.
		/// </summary>
		static string Prefs(Game game)
		{
			// Pending PlayerPrefs values are written first, so the JSON file read next reflects
			// the state the game just set.
			PlayerPrefs.Save();
			return File.ReadAllText(Path.Combine(game.DataPath, "PlayerPrefs.json"));
		}

		[Fact]
		public void J08_ShopSellsForCoinsAndTheStoreAnswersUnpaid()
		{
			using (Game game = new Game())
			{
				// The rosebud command adds 1000 credits, as J35 checks, so the shop opens with a
				// balance of 1000.
				string shop = game.Run("tap Play", "wait 1", "cmd rosebud", "tap Shop", "wait 1", "show");
				Assert.Contains("dialog IAPShopDialog\n", shop);
				Assert.Contains("  text titleText: Apple basket\n", shop);
				Assert.Contains("  text titleText: Meadow\n", shop);

				// Closed and opened again: the cells come from the pool and still take the coin purchase.
				game.Run("tap IAPShopDialog/closeButton", "wait 1", "tap Shop", "wait 1", "tap coinPurchaseButton", "wait 1");
				// 1000 credits before the coin purchase and 900 after means the apple basket cost
				// 100 coins.
				Assert.Equal(900, LocalPlayer.Instance.Record.Credits);
				Assert.Contains(LocalPlayer.Instance.Record.Items, item => item.GetLocalizedName() == "Apple");
				// After the purchase the cell no longer shows its coin button.
				Assert.DoesNotContain("button coinPurchaseButton", game.Run("show"));

				// The store purchase of the meadow is answered unpaid: nothing granted, and a restore finds nothing.
				game.Run("tap buyButton", "wait 1");
				// The platform is set before the options dialog is opened, since J29 shows the
				// restore button appears under this platform setting.
				Application.platform = RuntimePlatform.IPhonePlayer;
				game.Run("tap IAPShopDialog/closeButton", "wait 1", "tap Home", "wait 1", "tap Options", "wait 1", "tap restoreButton", "wait 1");
				// The meadow is still locked at its coin price of 500, so neither the unpaid store
				// purchase nor the restore granted it.
				Assert.Contains("  parcel Meadow: locked, price 500\n", game.Run("tap UIOptionsDialog/closeButton", "wait 1", "tap Play", "wait 1", "show"));

				// Only a paid purchase grants the store item.
				Billing.CompleteTestPurchase("com.example.meadowbundle");
				// CompleteTestPurchase stands for the paid answer; one wait is enough for the
				// grant to unlock the parcel.
				Assert.Contains("  parcel Meadow: unlocked\n", game.Run("wait 1", "show"));
			}
		}

		[Fact]
		public void J08_WithoutAConnectionTheMainMenuOffersTheRetryBox()
		{
			using (Game game = new Game())
			{
				// Reachability is set before the first tap, so the shop button on the main menu
				// already sees no connection.
				Application.internetReachability = NetworkReachability.NotReachable;
				string screen = game.Run("tap Shop", "wait 1", "show");

				// The shop dialog is not opened at all; a yes/no box asking to retry takes its
				// place.
				Assert.DoesNotContain("dialog IAPShopDialog", screen);
				Assert.Contains("dialog UIMessageBoxYesNoDialog\n", screen);
				Assert.Contains("  text headlineText: No connection\n", screen);
				Assert.Contains("  text messageText: The shop needs a connection. Try again?\n", screen);
			}
		}

		[Fact]
		public void J09_TheWheelSpinsGrantsItsItemAndStaysClosedUntilTheNextSpin()
		{
			using (Game game = new Game())
			{
				string wheel = game.Run("tap Play", "wait 1", "tap DailySpin", "wait 1", "show");
				Assert.Contains("dialog UIDailySpinDialog\n", wheel);
				// Splitting on the marker gives one more piece than there are matches, so
				// subtracting one counts the countText entries on the wheel: four.
				Assert.Equal(4, wheel.Split("  text countText: ").Length - 1);
				// A slow drag across the wheel's left side does not spin it.
				game.Run("path 500,975 500,963 500,957 500,963");
				// IsSpinning is read straight from the wheel component, because a drag that does
				// nothing leaves no trace in the shown text.
				Assert.False(UnityEngine.Object.FindObjectOfType<HorseHotel.UI.Dialogs.UISpinningWheel>().IsSpinning);

				// Swipe runs nine points round a 40-pixel circle centred at 540,960, ending where
				// it began; six seconds lets the wheel stop and the reward dialog replace it.
				string reward = game.Run(Swipe, "wait 6", "show");
				Assert.DoesNotContain("dialog UIDailySpinDialog", reward);
				Assert.Contains("dialog UIRewardDialog\n", reward);
				Assert.Contains("  text rewardText: x1\n", reward);

				game.Run("tap UIRewardDialog/acceptButton", "wait 1");
				// NextSpinTime is measured against DateTime.Now, the device clock.
				TimeSpan untilNext = LocalPlayer.Instance.Record.NextSpinTime - DateTime.Now;
				// The range of 100 to 120 seconds leaves room for the seconds the test spent after
				// the spin.
				Assert.InRange(untilNext.TotalSeconds, 100, 120);
				// The spin also counts toward its achievement, and that progress is stored in the
				// prefs.
				Assert.Contains("\"Achievements.Progress.Wheel_Spin\": 1", Prefs(game));

				// Until NextSpinTime, tapping DailySpin opens no wheel; the console's reset makes
				// the next tap open it again.
				Assert.DoesNotContain("dialog UIDailySpinDialog", game.Run("tap DailySpin", "wait 1", "show"));
				Assert.Contains("dialog UIDailySpinDialog", game.Run("gui Console", "gui Player", "gui Reset Daily Spin", "gui Console", "wait 1", "tap DailySpin", "wait 1", "show"));
			}
		}

		[Fact]
		public void J28_TrackedEventsUnlockAchievementsAndSignInNeverSucceeds()
		{
			using (Game game = new Game())
			{
				game.Run("tap Achievements", "wait 1");
				// Tapping the Achievements button does not leave the manager authenticated.
				Assert.False(AchievementsManager.Instance.IsAuthenticated);

				game.Run("tap Play", "wait 1", "cmd rosebud");
				// The 1000 credits from rosebud unlock the coin achievement but not the collecting
				// one, and the console page shows the coin progress as 1000/1000.
				Assert.True(AchievementsManager.Instance.HasUnlockedAchievement("Collect_Coins"));
				Assert.False(AchievementsManager.Instance.HasUnlockedAchievement("Collect"));
				Assert.Contains("  gui Label 1000/1000\n", game.Run("gui Console", "gui Achievements", "show"));

				// Kept in the prefs for the next start.
				game.Restart();
				Assert.True(AchievementsManager.Instance.HasUnlockedAchievement("Collect_Coins"));
			}
		}

		[Fact]
		public void J29_OptionsSetTheVolumesAndOpenTheLegalPage()
		{
			using (Game game = new Game())
			{
				// Set before the options dialog opens, which then shows the restore button and no
				// log-out button.
				Application.platform = RuntimePlatform.IPhonePlayer;
				string options = game.Run("tap Options", "wait 1", "show");
				Assert.Contains("  button restoreButton\n", options);
				Assert.DoesNotContain("logOutButton", options);
				Assert.Contains("  text versionText: 1.0.0 (b9798d7)\n", options);

				// Both sliders start at 540,960; music is dragged 25 pixels left and SFX 25 pixels
				// right, which the prefs record as 0.25 and 0.75.
				game.Run("drag musicSlider 540,960 515,960", "drag sfxSlider 540,960 565,960", "tap legalButton", "tap restoreButton");
				string prefs = Prefs(game);
				Assert.Contains("\"AudioManager.Volume.Music\": 0.25", prefs);
				Assert.Contains("\"AudioManager.Volume.SFX\": 0.75", prefs);
				// OpenedURLs lists every URL opened, in order, so index 0 is the first legal page
				// and index 1 is the next one opened.
				Assert.Equal("https://www.example.com/legal/en", Application.OpenedURLs[0]);

				game.Run("gui Console", "gui Player", "gui German", "gui Console", "tap legalButton");
				// After the language is switched to German, the same button opens the German legal
				// page, so the link follows the current language.
				Assert.Equal("https://www.example.com/legal/de", Application.OpenedURLs[1]);
			}
		}

		[Fact]
		public void J30_TheReviewRequestRemembersYesAndNoButNotLater()
		{
			using (Game game = new Game())
			{
				game.Run("gui Console", "gui Player", "gui Request Review", "gui Console", "wait 1");
				string box = game.Run("show");
				Assert.Contains("  text headlineText: Do you like the game?\n", box);
				Assert.Contains("  text MessageBox.Later: Later\n", box);

				game.Run("tap MessageBox.Later", "wait 1");
				// Later closes the box without storing Review.Done, so a later request can ask
				// again.
				Assert.DoesNotContain("Review.Done", Prefs(game));

				game.Run("gui Console", "gui Request Review", "gui Console", "wait 1", "tap MessageBox.Yes", "wait 1");
				Assert.Equal("market://details?id=com.example.game", Application.OpenedURLs[0]);
				// Yes opens the store page and stores Review.Done, after which a further request
				// shows no box.
				Assert.Contains("\"Review.Done\"", Prefs(game));
				Assert.DoesNotContain("dialog UIMessageBoxDialog", game.Run("gui Console", "gui Request Review", "gui Console", "wait 1", "show"));
			}
		}

		[Fact]
		public void J30_TheTenthDayAsksForAReview()
		{
			using (Game game = new Game())
			{
				game.Run("tap Play", "wait 1");
				string screen = "";
				// Nine forced cycles take Days from 1 to 10; before each cycle the last screen
				// must not yet show the review question.
				for (int day = 1; day < 10; day++)
				{
					Assert.DoesNotContain("Do you like the game?", screen);
					screen = CycleDay(game);
					// The day's missions are finished and the new one accepted, then the review is due.
					if (screen.Contains("dialog UIMissionFinishDialog"))
					{
						screen = game.Run("tap UIMissionFinishDialog/closeButton", "wait 2", "show");
					}
					if (screen.Contains("dialog UIMissionStartDialog"))
					{
						screen = game.Run("tap UIMissionStartDialog/acceptButton", "wait 2", "show");
					}
				}
				Assert.Equal(10, LocalPlayer.Instance.Record.Days);
				// The screen text is passed as the failure message, so a failure prints what was
				// actually shown.
				Assert.True(screen.Contains("  text headlineText: Do you like the game?\n"), screen);
			}
		}

		[Fact]
		public void J31_WithoutAdsEveryCallerGoesOn()
		{
			using (Game game = new Game())
			{
				// The Ads console logs what its interstitial call answered.
				List<string> log = new List<string>();
				// The callback collects every log message while the Ads console runs and is
				// removed straight after, so later logs are not gathered.
				Application.LogCallback logged = (message, stackTrace, type) => log.Add(message);
				Application.logMessageReceived += logged;
				game.Run("gui Console", "gui Ads", "gui Show rewarded Video unavailable", "gui Preload and Show Interstitial", "wait 1");
				Application.logMessageReceived -= logged;
				// The interstitial call answers with no success when no ads are available.
				Assert.Contains("Success False", log);

				// The reward dialog offers no video, and the days end without an interstitial.
				string reward = game.Run("gui Console", "tap Play", "wait 1", "tap DailySpin", "wait 1", Swipe, "wait 6", "show");
				Assert.Contains("dialog UIRewardDialog\n", reward);
				// With no rewarded video available, the reward dialog shows no button to watch
				// one.
				Assert.DoesNotContain("rewardButton", reward);

				// From day 3 on the day ends in the interstitial's callback.
				game.Run("tap UIRewardDialog/acceptButton", "wait 1");
				// Three cycles take Days from 1 to 4, so days 3 and 4 end through the
				// interstitial's callback even though no interstitial is available.
				for (int day = 1; day < 4; day++)
				{
					CycleDay(game);
				}
				Assert.Equal(4, LocalPlayer.Instance.Record.Days);
				Assert.False(IronSourceManager.Instance.InterstitialAvailable);
			}
		}

		[Fact]
		public void J32_TextsComeFromTheStringTableInTheChosenLanguage()
		{
			using (Game game = new Game())
			{
				// A new game starts in English.
				Assert.Equal("English", Localizer.CurrentLanguage);

				string shop = game.Run("tap Play", "wait 1", "tap Shop", "wait 1", "show");
				Assert.Contains("  text titleText: Apple basket\n", shop);
				// No raw string-table key prefix shows on screen, so every title was looked up.
				Assert.DoesNotContain("IAPItem.", shop);

				// The shop is closed and opened again after the switch, so its cells are built in
				// German.
				game.Run("gui Console", "gui Player", "gui German", "gui Console", "tap IAPShopDialog/closeButton", "wait 1", "tap Shop", "wait 1");
				Assert.Equal("German", Localizer.CurrentLanguage);
				Assert.Contains("  text titleText: Apfelkorb\n", game.Run("show"));

				// A new horse in German gets a name from the German table.
				game.Run("tap IAPShopDialog/closeButton", "wait 1", "gui Console", "gui Horses", "gui Add Horse with new type", "gui Console");
				// Single also checks the German horse is the player's only horse; its name must be
				// looked up, not the bare key.
				Assert.DoesNotContain("Horse.Name", LocalPlayer.Instance.Record.Horses.Single().GetLocalizedName());
			}
		}

		[Fact]
		public void J33_StartUpServicesStartWithTheGame()
		{
			using (Game game = new Game())
			{
				game.Run("wait 1");
				// The quality level must be the lowest, middle or highest index; with six level
				// names that is 0, 2 (5 / 2 in integer division) or 5.
				Assert.Contains(QualitySettings.GetQualityLevel(), new[] { 0, (QualitySettings.names.Length - 1) / 2, QualitySettings.names.Length - 1 });
				Assert.True(FB.IsInitialized);
				// The app is activated exactly once at start.
				Assert.Equal(1, FB.ActivateAppCount);
				Assert.Equal("More games", CrossPromo.CrossPromo.CurrentOptions.textStartButton);
				// Cross-promotion starts in its notification state and moves to the more-games
				// state when its button is tapped.
				Assert.Equal(State.Notification, CrossPromo.CrossPromo.CurrentState);

				game.Run("tap MoreGames");
				Assert.Equal(State.MoreGames, CrossPromo.CrossPromo.CurrentState);

				// The free build's tracking: the analytics session runs, the start screen's buttons and the shop's click are logged.
				Assert.Equal("MoreGames", FlurryTracking.Instance.LoggedEvents.Single(logged => logged.Name == "Startscreen Button").Parameters.Keys.Single());
				game.Run("tap Shop", "wait 1", "tap buyButton", "wait 1");
				Assert.True(GoogleAnalytics.IsSessionStarted);
				// Tapping buy on the apple basket logs one interaction event for that item.
				Assert.Equal("IAP Klick", FlurryTracking.Instance.LoggedEvents.Single(logged => logged.Name == "IAP_Interaction_AppleBasket").Parameters.Keys.Single());
			}
		}

		[Fact]
		public void J34_ConsolePagesAndTheirButtons()
		{
			using (Game game = new Game())
			{
				game.Run("tap Play", "wait 1", "gui Console");
				LocalPlayer player = LocalPlayer.Instance;

				game.Run("gui Player", "gui Add 10.000 Credits");
				// A new game's balance is 0, so the button adds exactly 10000.
				Assert.Equal(10000, player.Record.Credits);

				Assert.Contains("  gui Label 1000/1000\n", game.Run("gui Achievements", "show"));
				game.Run("gui Lock");
				Assert.False(AchievementsManager.Instance.HasUnlockedAchievement("Collect_Coins"));
				game.Run("gui Unlock");
				Assert.True(AchievementsManager.Instance.HasUnlockedAchievement("Collect_Coins"));

				game.Run("gui Inventory", "gui Apple");
				Assert.Contains(player.Record.Items, item => item.GetLocalizedName() == "Apple");

				game.Run("gui Horses", "gui Add Horse with new type", "wait 1");
				HorseRecord horse = player.Record.Horses.First();
				int trust = horse.Attributes.GetAttribute(HorseAttributeType.Trust).Value;
				game.Run("gui +");
				// The + button adds 10 trust capped at 100; from 95 it gives 100, not 105.
				Assert.Equal(Math.Min(100, trust + 10), horse.Attributes.GetAttribute(HorseAttributeType.Trust).Value);

				// Refused while the stable lacks care for the horse; then the next day.
				game.Run("gui Hotel", "gui Force Cycle Day", "gui Console", "wait 1");
				// Forced without water, food and cleaning for the new horse, the cycle is refused
				// and Days stays 1; CycleDay supplies the care and reaches day 2.
				Assert.Equal(1, player.Record.Days);
				CycleDay(game);
				Assert.Equal(2, player.Record.Days);

				game.Run("gui Console", "gui Horses", "gui Kill", "wait 1");
				// Kill removes the horse from the record.
				Assert.DoesNotContain(horse, player.Record.Horses);

				game.Run("gui Quests", "gui UnlockParcel");
				// The quest page's button adds the quest of that name to the player's quests.
				Assert.Contains(player.Record.Quests, quest => quest.Settings.name == "UnlockParcel");

				// The validation button prints nothing to the returned output.
				Assert.Equal("", game.Run("gui Ads", "gui Validate Supersonic Integration"));
			}
		}

		[Fact]
		public void J35_TextCommands()
		{
			using (Game game = new Game())
			{
				Assert.Contains("rosebud - 1000 credits\n", game.Run("cmd help"));
				game.Run("tap Play", "wait 1");
				Assert.Equal("1000 Credits Added\n", game.Run("cmd rosebud"));
				Assert.Equal(1000, LocalPlayer.Instance.Record.Credits);
				Assert.Equal("Savegame saved.\n", game.Run("cmd player --save"));
				// Load is given an argument of x.
				Assert.Equal("Savegame loaded.\n", game.Run("cmd player --load x"));
				// The screenshot command answers with an empty line.
				Assert.Equal("\n", game.Run("cmd screenshot --size 2"));
				// A command given without options answers with a hint to ask for help.
				Assert.Equal("try --help\n", game.Run("cmd achievements"));
				Assert.Equal("stats display enabled: True\n", game.Run("cmd stats --show 1"));
				Assert.Equal("PlayerPrefs key deleted: PlayerRecord\n", game.Run("cmd playerprefs --delete PlayerRecord"));
				// Deleting one key removes it from the saved prefs file.
				Assert.DoesNotContain("\"PlayerRecord\"", Prefs(game));
				Assert.Equal("PlayerPrefs all deleted\n", game.Run("cmd playerprefs --deleteall"));
				// After deleting all keys the file holds an empty JSON object.
				Assert.Equal("{}", Prefs(game).Trim());
			}
		}
	}
}
