// J24-J27: quests, collectibles, parcels and the main tutorial.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World.Paddock;
using Xunit;

namespace HorseHotel.Tests
{
	/// <summary>
	/// Each test starts a new game, mostly skipping the tutorial from the Player console, and
	/// checks quests, collectibles and parcels on screen, in the record and in the saved prefs,
	/// often again after a restart.
	/// </summary>
	public class QuestsAndWorldTests
	{
		// The main tutorial runs on every new game; a developer skips it from the Player console.
		const string SkipTutorial = "gui Skip Tutorial";

		static JsonElement SavedPref(Game game, string key)
		{
			// Parses the prefs file anew on each call; GetProperty throws KeyNotFoundException
			// when the key is absent, which fails the test.
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(game.DataPath, "PlayerPrefs.json"))).RootElement.GetProperty(key);
		}

		// The names of the player's quests, sorted.
		static string QuestNames()
		{
			// Sorting by name makes the comparison independent of the order quests are held in the
			// record.
			return string.Join(",", LocalPlayer.Instance.Record.Quests.Select(q => q.Settings.name).OrderBy(name => name));
		}

		[Fact]
		public void J24_QuestsAdvanceOnGameEventsAndFinishingOneHandsOutTheNext()
		{
			using (Game game = new Game())
			{
				game.Run("tap Play", "wait 1", "gui Console", "gui Player", SkipTutorial, "gui Console", "wait 1");
				// Skipping the tutorial leaves the three starter quests.
				Assert.Equal("CollectCoins,EarnCredits,UnlockParcel", QuestNames());

				string popup = game.Run("tap Coin(Clone)", "wait 1", "show");
				Assert.Contains("dialog UIQuestUpdateDialog\n", popup);
				Assert.Contains("  text descriptionText: Collect 2 coins in the paddock.\n", popup);
				// Tapping one coin advances the two-coin quest to 1/2 and shows an update popup.
				Assert.Contains("  text valueText: 1/2\n", popup);

				// Four seconds lets the quest update popups clear before the quest list is opened.
				game.Run("gui Console", "gui Player", "gui Add 10.000 Credits", "gui Console", "wait 4");
				string quests = game.Run("tap Quests", "wait 1", "show");
				Assert.Contains("dialog UIQuestsDialog\n", quests);
				Assert.Contains("  text descriptionText: Earn 100 credits.\n", quests);
				Assert.Contains("  text valueText: 100/100\n", quests);

				string after = game.Run("tap Quest2/finishQuestButton", "wait 2", "show");
				// 10000 from the console, 10 from the coin and 50 as the quest reward make 10060.
				Assert.Equal(10010 + 50, LocalPlayer.Instance.Record.Credits);
				// Finishing the credits quest replaces it with the water quest; the other two
				// stay.
				Assert.Equal("CollectCoins,GiveWater,UnlockParcel", QuestNames());
				Assert.Contains("  text descriptionText: Give your horses water.\n", after);
				Assert.Equal(1, SavedPref(game, "Achievements.Progress.Quest_Complete").GetDouble());

				game.Restart();
				game.Run("tap Play", "wait 1");
				Assert.Equal("CollectCoins,GiveWater,UnlockParcel", QuestNames());
				// After a restart the same quests come back from the save, with the chain index at
				// 3.
				Assert.Equal(3, LocalPlayer.Instance.Record.LastQuestChainIndex);
			}
		}

		[Fact]
		public void J24_StableMissionMinigameAndTreatQuestsAdvanceFromTheGameAndPayTheirReward()
		{
			using (Game game = new Game())
			{
				// The leading space lets "tap" + Horse form the tap command and lets the drag
				// command take the treat, then the horse twice, as separate arguments.
				const string Horse = " Horse(Clone)";
				// descriptions[i] is the quest that steps[i] completes; both arrays must stay in
				// the same order.
				string[] descriptions = { "Give your horses water.", "Take in a guest horse.", "Brush a horse.", "Feed a horse an apple." };
				string[][] steps =
				{
					new[] { "tap Stable", "wait 1", "tap GoToWater", "wait 1", "tap WaterLever", "wait 1", "tap Back" },
					new[] { "tap CycleDay", "wait 3", "tap acceptButton" },
					new[] { "tap" + Horse, "wait 4", "tap BrushButton" }.Concat(MinigameCareTests.Brush("Body", "Mane", "Face", "Tail")).ToArray(),
					new[] { "gui Console", "gui Inventory", "gui Apple", "gui Console", "tap" + Horse, "wait 4", "tap TreatButton", "wait 1", "drag TreatItem(Clone)" + Horse + Horse }
				};
				const string FinishQuest2 = "tap Quest2/finishQuestButton";
				game.Run("tap Play", "wait 1", "gui Console", "gui Player", SkipTutorial, "gui Add 10.000 Credits", "gui Console", "tap UITutorialMessage/background", "wait 4");

				// Finishing the credits quest hands out the stable quest; each one finished pays and hands out the next kind.
				string quests = game.Run("tap Quests", "wait 1", FinishQuest2, "wait 2", "show");
				for (int quest = 0; quest < steps.Length; quest++)
				{
					Assert.Contains("  text descriptionText: " + descriptions[quest] + "\n  text valueText: 0/1\n", quests);
					// The outputs of closing the list, the steps and the show are joined, so the
					// update popup is found wherever it appeared.
					string popup = game.Run("tap UIQuestsDialog/closeButton", "wait 1") + game.Run(steps[quest]) + game.Run("wait 1", "show");
					// The exact run of lines also pins the popup's element order: blocker, close
					// button, description, then 1/1.
					Assert.Contains("dialog UIQuestUpdateDialog\n  button blocker\n  button closeButton\n  text descriptionText: " + descriptions[quest] + "\n  text valueText: 1/1\n", popup);

					int credits = LocalPlayer.Instance.Record.Credits;
					Assert.Contains("  text descriptionText: " + descriptions[quest] + "\n  text valueText: 1/1\n", game.Run("wait 4", "tap Quests", "wait 1", "show"));
					quests = game.Run(FinishQuest2, "wait 2", "show");
					// Each finished quest pays 50 credits.
					Assert.Equal(credits + 50, LocalPlayer.Instance.Record.Credits);
				}

				// After the four quests, the chain hands out the quest to finish a day.
				Assert.Equal("CollectCoins,FinishDay,UnlockParcel", QuestNames());
			}
		}

		[Fact]
		public void J25_CollectiblesSpawnUpToTheCapAndATapCollectsOne()
		{
			using (Game game = new Game())
			{
				string screen = game.Run("tap Play", "wait 1", "gui Console", "gui Player", SkipTutorial, "gui Console", "show");
				// A game with the tutorial skipped starts with one collectible.
				Assert.Single(LocalPlayer.Instance.Record.Collectibles);

				// Spawns are timed by the device clock: ten minutes away, as if the clock moved on.
				LocalPlayer.Instance.Record.NextCollectibleSpawn = DateTime.Now.AddMinutes(-10);
				screen = game.Run("wait 1", "show");
				// The spawn stops at three coins, on screen and in the record.
				Assert.Equal(3, screen.Split('\n').Count(line => line == "  collectible Coin"));
				Assert.Equal(3, LocalPlayer.Instance.Record.Collectibles.Count);

				// A finger on a coin picks it up, wherever it lies.
				screen = game.Run("path Coin(Clone)", "wait 2", "show");
				Assert.Equal(2, screen.Split('\n').Count(line => line == "  collectible Coin"));
				// One coin gives 10 credits and one step of the collecting achievement.
				Assert.Contains("  player credits 10,", screen);
				Assert.Equal(1, SavedPref(game, "Achievements.Progress.Collect").GetDouble());

				game.Restart();
				screen = game.Run("tap Play", "wait 1", "show");
				// The two remaining coins and the 10 credits come back after a restart; picking
				// both up adds 20, giving 30.
				Assert.Equal(2, screen.Split('\n').Count(line => line == "  collectible Coin"));
				Assert.Equal(10, LocalPlayer.Instance.Record.Credits);
				game.Run("path Coin(Clone)", "wait 2", "path Coin(Clone)", "wait 2");
				Assert.Equal(30, LocalPlayer.Instance.Record.Credits);
			}
		}

		[Fact]
		public void J26_ALockedParcelUnlocksWhenPaidAndIsRefusedWhenUnaffordable()
		{
			using (Game game = new Game())
			{
				game.Run("tap Play", "wait 1", "gui Console", "gui Player", SkipTutorial, "gui Console");
				string refused = game.Run("tap Meadow", "wait 1", "tap unlockButton", "wait 1", "show");
				Assert.Contains("dialog UnlockParcelDialog\n", refused);
				Assert.Contains("  text softCurrencyText: 500\n", refused);
				Assert.Contains("  parcel Meadow: locked, price 500\n", refused);
				// With no credits the unlock is refused, the meadow stays locked at 500 and only
				// one horse slot is available.
				Assert.Equal(1, LocalPlayer.Instance.AvailableHorseSlots);

				game.Run("tap UnlockParcelDialog/closeButton", "wait 1", "gui Console", "gui Player", "gui Add 10.000 Credits", "gui Console");
				string unlocked = game.Run("tap Meadow", "wait 1", "tap unlockButton", "wait 1", "show");
				Assert.DoesNotContain("dialog UnlockParcelDialog", unlocked);
				Assert.Contains("  parcel Meadow: unlocked\n", unlocked);
				// 10000 minus the price of 500 leaves 9500, and the unlocked meadow adds a second
				// horse slot.
				Assert.Equal(9500, LocalPlayer.Instance.Record.Credits);
				Assert.Equal(2, LocalPlayer.Instance.AvailableHorseSlots);
				Parcel meadow = Host.Host.Find("Meadow").GetComponent<Parcel>();
				// The parcel's model is swapped for the unlocked one.
				Assert.StartsWith("ParcelUnlocked", meadow.ModelInstance.name);
				Assert.Equal(1, SavedPref(game, "Achievements.Progress.Parcel_Unlock").GetDouble());

				game.Restart();
				// The unlock is kept in the save across a restart.
				Assert.Contains("  parcel Meadow: unlocked\n", game.Run("tap Play", "wait 1", "show"));
			}
		}

		// The horse's step: the tutorial dialog over the horse, with the finger on it.
		const string HorseStep = "  text message: Here is your first guest. Tap the horse to look after it.\n";
		/// <summary>
		/// The stable step's message, looked for again after a restart and after going home, to
		/// show the tutorial resumed there.
		/// </summary>
		const string StableStep = "  text message: Your guest needs food, water and a clean stable. Tap the stable.\n";

		// The main camera's raycaster: the world takes taps while it is enabled.
		static UnityEngine.EventSystems.PhysicsRaycaster WorldInput()
		{
			// Enabling or disabling this raycaster is how the tutorial turns taps on the world on
			// and off.
			return HorseHotel.Camera.CameraController.Instance.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>();
		}

		// Skipped or finished: the world, the HUD, the stable, the parcels and the horses take taps, and the day starts missions.
		static void AssertTutorialLeftNothingOff()
		{
			// Checks every switch the tutorial may turn off: world taps, each HUD button, the
			// stable collider, each parcel and horse, plus the finished flag and missions on day
			// cycle.
			Assert.True(WorldInput().enabled);
			Assert.All(elbeRo.UI.Window.MenuManager.Instance.GetMenu("HUD").GetComponentsInChildren<elbeRo.UI.UGUI.UGUIEventListener>(true), button => Assert.True(button.Interactable));
			Assert.True(LocalPlayer.Instance.TutorialFinished);
			Assert.True(GameLogic.Missions.MissionManager.StartMissionsOnDayCycle);
			Assert.True(GameLogic.World.Buildings.Stable.StableController.Instance.StableCollider.enabled);
			Assert.All(LocalPlayer.Instance.Record.Parcels, parcel => Assert.True(parcel.Controller.Parcel.IsInteractable));
			Assert.All(LocalPlayer.Instance.Record.Horses, horse => Assert.True(horse.HorseController.IsInteractable));
		}

		[Fact]
		public void J27_TheTutorialWalksANewGameThroughItsStepsResumesAfterARestartAndFinishes()
		{
			using (Game game = new Game())
			{
				Assert.Contains("  text messageText: Welcome! Tap to go on.\n", game.Run("tap Play", "wait 1", "show"));
				Assert.False(LocalPlayer.Instance.TutorialFinished);
				// Tapping the welcome message opens the first mission's start dialog.
				Assert.Contains("dialog UIMissionStartDialog\n", game.Run("tap UITutorialMessage/background", "wait 1", "show"));

				string horse = game.Run("tap acceptButton", "wait 2", "show");
				Assert.Contains("dialog UITutorialDialog\n", horse);
				Assert.Contains(HorseStep, horse);
				Assert.Contains("dialog UITutorialFinger\n", horse);

				// The horse opens the close-up, where only the treat button takes a tap; the apple the guest brought goes onto the horse.
				Assert.StartsWith("menu MinigameCloseUp\n", game.Run("tap okButton", "wait 1", "path Horse(Clone)", "wait 4", "tap BrushButton", "wait 1", "show"));
				string stable = game.Run("tap okButton", "wait 1", "tap TreatButton", "wait 1", "drag TreatItem(Clone) Horse(Clone) Horse(Clone)", "wait 1", "show");
				Assert.Contains(StableStep, stable);
				// The guest's apple is used on the horse, leaving no items.
				Assert.Empty(LocalPlayer.Instance.Record.Items);

				game.Restart();
				Assert.Contains(StableStep, game.Run("tap Play", "wait 1", "show"));
				// After a restart the tutorial resumes at the stable step, with the horse not
				// taking taps.
				Assert.False(LocalPlayer.Instance.Record.Horses.First().HorseController.IsInteractable);

				// The stable's own tutorial: the food starter, then the swipe finger on the lever.
				string lever = game.Run("tap okButton", "wait 1", "path Stable", "wait 2", "tap okButton", "wait 1", "path StartFood", "wait 1", "show");
				Assert.StartsWith("menu MinigameStableGiveFood\n", lever);
				Assert.Contains("dialog UITutorialFinger\n", lever);
				Assert.Contains("  text message: Swipe the lever down to fill the trough.\n", lever);
				// The lever is swiped down from y 600 to 300, then water is given and the dirt
				// swiped across from x 300 to 700.
				string countdown = game.Run("tap okButton", "wait 1", "path 500,600 500,300", "wait 1", "tap okButton", "wait 1", "path StartWater", "wait 1", "path WaterLever",
					"wait 1", "path StartDirt", "wait 1", "path 300,400 700,400", "wait 4", "show");

				// The countdown waits while the message is up, and runs on once it is tapped.
				Assert.Contains("  text secondsRemainingText: 3\n", countdown);
				Assert.Contains("  text messageText: A countdown runs before the night. It waits while you read this. Tap to go on.\n", countdown);
				// Tapping the message lets the countdown run on from 3 to 1 in two seconds, and
				// world taps are then off.
				Assert.Contains("  text secondsRemainingText: 1\n", game.Run("tap UITutorialMessage/background", "wait 2", "show"));
				Assert.False(WorldInput().enabled);
				Assert.Contains("  text message: At night your guests rest. Tap the day button to end the day.\n", game.Run("wait 3", "show"));
				// The day button is the one button of the HUD that takes a tap.
				Assert.Contains("dialog UIDayCycleDialog\n", game.Run("tap okButton", "wait 1", "tap Home", "wait 1", "tap CycleDay", "wait 1", "show"));

				string parcels = game.Run("wait 5", "show");
				Assert.Contains("  text message: More meadows hold more guests. Tap the locked meadow to see its price.\n", parcels);
				Assert.Contains("dialog UITutorialFinger\n", parcels);
				// The coin in the paddock is picked before the meadow is tapped; more come as if the clock moved on.
				Assert.Contains("dialog UnlockParcelDialog\n", game.Run("tap okButton", "wait 1", "path Coin(Clone)", "wait 2", "path Meadow", "wait 1", "show"));
				LocalPlayer.Instance.Record.NextCollectibleSpawn = DateTime.Now.AddMinutes(-10);
				Assert.Contains("  text message: Your quests are under the quest button. Finish them for rewards!\n",
					game.Run("tap UnlockParcelDialog/closeButton", "wait 1", "tap okButton", "wait 1", "path Coin(Clone)", "wait 2", "show"));
				// The quest message is up, but the tutorial is not finished yet.
				Assert.False(LocalPlayer.Instance.TutorialFinished);

				// The first quest still takes two coins of its own: the world takes the second.
				game.Run("tap okButton", "wait 1", "path Coin(Clone)", "wait 2", "tap Quests", "wait 1", "tap Quest1/finishQuestButton", "wait 2");
				AssertTutorialLeftNothingOff();

				game.Restart();
				// After a restart no tutorial dialog returns and nothing stays off.
				Assert.DoesNotContain("dialog UITutorial", game.Run("tap Play", "wait 1", "show"));
				AssertTutorialLeftNothingOff();
			}
		}

		[Fact]
		public void J27_AfterHomeAndPlayTheTutorialGoesOnAndSkipTurnsEverythingBackOn()
		{
			using (Game game = new Game())
			{
				game.Run("tap Play", "wait 1", "tap UITutorialMessage/background", "wait 1", "tap acceptButton", "wait 2", "tap okButton", "wait 1", "tap Horse(Clone)", "wait 4",
					"tap okButton", "wait 1", "tap TreatButton", "wait 1", "drag TreatItem(Clone) Horse(Clone) Horse(Clone)", "wait 1", "tap Home", "wait 2");
				// Going home and pressing Play again resumes at the stable step, with the horse
				// still not taking taps.
				Assert.Contains(StableStep, game.Run("tap Play", "wait 2", "show"));
				Assert.False(LocalPlayer.Instance.Record.Horses.First().HorseController.IsInteractable);

				game.Run("gui Console", "gui Player", SkipTutorial, "gui Console", "wait 1");
				AssertTutorialLeftNothingOff();

				game.Restart();
				// After a skip and a restart the stable step does not come back.
				Assert.DoesNotContain(StableStep, game.Run("tap Play", "wait 1", "show"));
				AssertTutorialLeftNothingOff();
			}
		}

		[Fact]
		public void J27_SkipTutorialFromThePlayerConsoleFinishesIt()
		{
			using (Game game = new Game())
			{
				game.Run("tap Play", "wait 1", "gui Console", "gui Player", SkipTutorial, "wait 1");

				AssertTutorialLeftNothingOff();
				Assert.Equal(3, LocalPlayer.Instance.Record.Quests.Count);
				// Skipping before any horse is added leaves three quests and no horses.
				Assert.Empty(LocalPlayer.Instance.Record.Horses);
			}
		}
	}
}
