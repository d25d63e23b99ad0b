// J05, J06, J10-J15: credits, inventory, missions, horse life, horse file, the day cycle and stable care.
using System.IO;
using System.Linq;
using elbeRo.GameObjectStateMachine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.World.Buildings.Stable;
using Xunit;

namespace HorseHotel.Tests
{
	/// <summary>
	/// End-to-end tests that drive the game through the host's command lines (tap, wait, gui, path,
	/// drag, key, cmd, show) via Game, then check both the text that show prints and the player's
	/// record. Start and StartWithMissionHorse build the shared openings: the tutorial skipped, and
	/// for the second also the first day cycled and its mission accepted, so one horse stands in
	/// the paddock. Each test owns its Game in a using block, so its save folder and the static
	/// player are torn down before the next test. StableCare is the command run that meets the day
	/// cycle's food, water and dirt checks.
	/// </summary>
	public class EconomyTests
	{
		/// <summary>
		/// The GameObject name that the host's tap, path and drag commands use to find the spawned
		/// horse.
		/// </summary>
		const string Horse = "Horse(Clone)";

		/// <summary>
		/// Read anew on each use, so after game.Restart it gives the new start's record rather than
		/// the old one.
		/// </summary>
		static PlayerRecord Record { get { return LocalPlayer.Instance.Record; } }

		// Play with the tutorial skipped and its last message closed.
		static Game Start()
		{
			Game game = new Game();
			game.Run("tap Play", "wait 1", "gui Console", "gui Player", "gui Skip Tutorial", "gui Console", "wait 1");
			// Matches the indented button line of the show output, so the extra tap only happens
			// while that message's background is still listed.
			if (game.Run("show").Contains("  button background\n"))
			{
				game.Run("tap background", "wait 1");
			}
			return game;
		}

		// The first day ends (no horse yet, nothing to care for) and the offered mission is accepted.
		static Game StartWithMissionHorse()
		{
			Game game = Start();
			// With no horse yet, the first cycle offers a mission (see J10); wait 3 lets the
			// dialog open, and wait 2 lets the accepted horse spawn.
			game.Run("tap CycleDay", "wait 3", "tap acceptButton", "wait 2");
			return game;
		}

		// Food (pull the lever down), water (tap the tap), dirt (shovel it away) through the stable minigame.
		static string[] StableCare = { "tap Stable", "wait 1", "tap GoToFood", "wait 1", "path 500,600 500,300", "wait 1",
			"tap GoToWater", "wait 1", "tap WaterLever", "wait 1", "tap GoToDirt", "wait 1", "path 300,400 700,400", "wait 1" };

		static string AiState()
		{
			// First() throws when there is no horse, so this helper only suits tests that already
			// have one.
			GameObjectRuntime ai = Record.Horses.First().HorseController.HorseAgent.GetComponent<GameObjectRuntime>();
			return ai.Runtime.CurrentState.UniqueName;
		}

		[Fact]
		public void J05_CreditsEarnedAndPaidShowOnTheHudAdvanceTheQuestAndTheCoinAchievement()
		{
			using (Game game = Start())
			{
				Assert.Equal("1000 Credits Added\n", game.Run("cmd rosebud"));
				// The show after wait 3 expects the HUD label to have already reached the full
				// total.
				Assert.Contains("  text Credits: 1,000\n", game.Run("wait 3", "show"));
				Assert.Equal(1000, Record.Credits);

				// The null checks skip quests with no PlayerGoal. Putting earn != null inside
				// Assert.True makes a missing quest fail the test instead of throwing.
				QuestRecord earn = Record.Quests.FindFirst(quest => quest.Settings.GetGoal<PlayerGoal>() != null && quest.Settings.GetGoal<PlayerGoal>().Trigger == PlayerGoal.TriggerType.AddCredits);
				Assert.True(earn != null && earn.GetIsSucceeded());
				// The achievement progress is read from PlayerPrefs.json in this game's own save
				// folder, so it must already be on disk at this point.
				Assert.Contains("\"Achievements.Progress.Collect_Coins\": 1000", File.ReadAllText(Path.Combine(game.DataPath, "PlayerPrefs.json")));

				// Paying: refused when unaffordable, else taken.
				game.Run("gui Console", "gui Player", "gui Remove 10.000 Credits");
				// Removing 10,000 from 1,000 is refused, so the balance stays the same.
				Assert.Equal(1000, Record.Credits);
				// Adding then removing 10,000 gives 1,000 + 10,000 − 10,000 = 1,000.
				game.Run("gui Add 10.000 Credits", "gui Remove 10.000 Credits", "gui Console");
				Assert.Equal(1000, Record.Credits);
				Assert.Contains("  text Credits: 1,000\n", game.Run("wait 3", "show"));
			}
		}

		[Fact]
		public void J06_ItemsAreAddedAndRemovedACoinBecomesCreditsABundleUnpacks()
		{
			using (Game game = Start())
			{
				game.Run("gui Console", "gui Inventory", "gui Apple", "gui Coin", "gui Treat bundle");

				// The asserts expect two apples, one carrot, only two kinds of item and 10
				// credits, with no Coin or bundle item among them.
				Assert.Equal(2, Record.Items.FindFirst(item => item.ItemSettings.name == "Apple").Count);
				Assert.Equal(1, Record.Items.FindFirst(item => item.ItemSettings.name == "Carrot").Count);
				Assert.Equal(2, Record.Items.Count);
				Assert.Equal(10, Record.Credits);

				// The Inventory console's "-" takes one apple away: 2 → 1.
				game.Run("gui -", "gui Console");
				Assert.Equal(1, Record.Items.FindFirst(item => item.ItemSettings.name == "Apple").Count);

				// Restart quits so the save is written, then starts on the same DataPath; the
				// counts must survive.
				game.Restart();
				game.Run("tap Play", "wait 1");
				Assert.Equal(1, Record.Items.FindFirst(item => item.ItemSettings.name == "Apple").Count);
				Assert.Equal(10, Record.Credits);
			}
		}

		[Fact]
		public void J10_AnOfferedMissionIsAcceptedAndItsHorseSpawnsInThePaddock()
		{
			using (Game game = Start())
			{
				string offer = game.Run("tap CycleDay", "wait 3", "show");
				Assert.Contains("dialog UIMissionStartDialog\n", offer);

				string paddock = game.Run("tap acceptButton", "wait 2", "show");
				HorseRecord horse = Record.Horses.Single();
				Assert.Equal(1, Record.Missions.Count);
				Assert.Same(horse, Record.Missions.First().Horse);
				// The briefing and the horse's name are checked on the offer screen captured
				// before accepting, because the paddock screen no longer lists the dialog.
				Assert.Contains("  text briefingTextLabel: ", offer);
				Assert.Contains(horse.GetLocalizedName(), offer);
				Assert.DoesNotContain("UIMissionStartDialog", paddock);
				Assert.Contains("  horse " + horse.GetLocalizedName() + ": ", paddock);
				float x = horse.HorseController.HorseAgent.transform.position.x;
				Assert.InRange(x, -9f, -1f);
			}
		}

		[Fact]
		public void J10_NoMissionIsOfferedWithoutAFreeHorseSlot()
		{
			using (Game game = StartWithMissionHorse())
			{
				Assert.Equal(1, LocalPlayer.Instance.AvailableHorseSlots);

				// Called directly rather than by tapping CycleDay, which J14 shows is refused
				// while the stable needs care.
				MissionManager.OnDayCycled(LocalPlayer.Instance);
				string screen = game.Run("wait 2", "show");

				Assert.DoesNotContain("UIMissionStartDialog", screen);
				Assert.Equal(1, Record.Missions.Count);
				// No minigame was started either.
				Assert.Null(MinigameRuntimeManager.Current);
			}
		}

		[Fact]
		public void J11_AMissionFinishesWhenItsDaysAreDoneWithItsRewardAndTheHorseLeaves()
		{
			using (Game game = StartWithMissionHorse())
			{
				MissionRecord mission = Record.Missions.Single();
				string finish = "";
				// One cycle per mission day, each after StableCare, since the cycle is refused
				// without it; finish keeps only the last screen.
				for (int day = 0; day < mission.Duration; day++)
				{
					game.Run(StableCare);
					finish = game.Run("tap CycleDay", "wait 4", "show");
				}

				Assert.Contains("dialog UIMissionFinishDialog\n", finish);
				Assert.Contains("  text debriefingTextLabel: ", finish);
				int reward = mission.GetReward();
				Assert.Contains("  text rewardTextLabel: " + reward + "\n", finish);

				game.Run("tap acceptButton", "wait 2");
				// The credits equal the reward alone, so this start held none before.
				Assert.Equal(reward, Record.Credits);
				Assert.Equal(0, Record.Missions.Count);
				Assert.Equal(0, Record.Horses.Count);
				// Checks the scene as well as the record: no horse agent object is left.
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<HorseAgent>());
			}
		}

		[Fact]
		public void J12_AHorseWandersIdlesUsesTheTroughSleepsWhenTiredAndATapOpensTheCloseUp()
		{
			using (Game game = StartWithMissionHorse())
			{
				HorseRecord horse = Record.Horses.Single();
				UnityEngine.Vector3 start = horse.HorseController.HorseAgent.transform.position;
				var states = new System.Collections.Generic.HashSet<string>();
				// 240 samples 0.25 s apart give 60 s of play; every state name seen is collected.
				for (int i = 0; i < 240; i++)
				{
					game.Run("wait 0.25");
					states.Add(AiState());
				}
				Assert.Contains("Wander", states);
				// Idle lasts a frame: it picks grazing or shaking.
				Assert.True(states.Contains("Graze") || states.Contains("Shake"), string.Join(", ", states));
				Assert.True(states.Contains("UseInteractable"), string.Join(", ", states));
				Assert.NotEqual(start, horse.HorseController.HorseAgent.transform.position);

				// Energy spent: the horse sleeps until it has energy again.
				HorseAttribute energy = horse.Attributes.GetAttribute(HorseAttributeType.Energy);
				// Subtracting the current value clamps energy to zero, e.g. 70 − 70 = 0.
				energy.AddRemoveValueClamped(-energy.Value);
				game.Run("wait 4");
				Assert.Equal("Sleep", AiState());
				// A finger on it wakes it for the close-up (its sleep effect goes), though it faces the camera and its signifier stands
				// over it; back in the paddock it sleeps on.
				UnityEngine.Transform agent = horse.HorseController.HorseAgent.transform;
				// Active children are counted before the close-up so the count afterwards can show
				// the sleep effect hidden.
				int shown = Enumerable.Range(0, agent.childCount).Count(i => agent.GetChild(i).gameObject.activeSelf);
				agent.rotation = UnityEngine.Quaternion.Euler(0, 180, 0);
				// "path" puts a finger on the horse itself.
				game.Run("wait 1", "path " + Horse, "wait 1");
				Assert.Equal("Hold", AiState());
				// Exactly one child fewer is active than before.
				Assert.Equal(shown - 1, Enumerable.Range(0, agent.childCount).Count(i => agent.GetChild(i).gameObject.activeSelf));
				game.Run("key escape", "wait 2");
				Assert.Equal("Sleep", AiState());
				// After the Horses console's "+", the horse is expected to have left Sleep.
				game.Run("gui Console", "gui Horses", "gui +", "gui Console", "wait 1");
				Assert.NotEqual("Sleep", AiState());

				// Once awake, a plain tap opens the close-up.
				Assert.StartsWith("menu MinigameCloseUp\n", game.Run("tap " + Horse, "wait 1", "show"));
			}
		}

		[Fact]
		public void J13_TheHorseFileShowsTheHorsesNameAndAttributes()
		{
			using (Game game = StartWithMissionHorse())
			{
				HorseRecord horse = Record.Horses.Single();
				string file = game.Run("tap " + Horse, "wait 1", "tap HorseFileButton", "wait 1", "show");

				Assert.Contains("dialog UIHorseFileDialog\n", file);
				Assert.Contains("  text horseName: " + horse.GetLocalizedName() + "\n", file);
				foreach (HorseAttribute attribute in horse.Attributes.All)
				{
					// Each label is named after the type, lowercased, plus "Text"; for example
					// Energy gives "energyText: " followed by the value.
					Assert.Contains("  text " + attribute.Type.ToString().ToLowerInvariant() + "Text: " + attribute.Value + "\n", file);
				}
			}
		}

		[Fact]
		public void J14_TheDayCycleIsRefusedWhileTheStableNeedsCareThenTheNextDayComes()
		{
			using (Game game = StartWithMissionHorse())
			{
				int day = Record.Days;
				// Water is the first lack reported, and the day does not advance.
				Assert.Contains("  text messageText: The horses need water.\n", game.Run("tap CycleDay", "wait 1", "show"));
				Assert.Equal(day, Record.Days);

				// Background closes the message; then water is given through the stable minigame
				// alone.
				game.Run("tap background", "wait 1", "tap Stable", "wait 1", "tap GoToWater", "wait 1", "tap WaterLever", "wait 1", "tap Back", "wait 1");
				Assert.Contains("  text messageText: The horses need food.\n", game.Run("tap CycleDay", "wait 1", "show"));
				Assert.Equal(day, Record.Days);
				// Fed at once: the next refusal replaces the message still on screen.
				Assert.Contains("  text messageText: The stable needs cleaning.\n", game.Run("tap Stable", "wait 0.3", "tap GoToFood", "wait 0.3",
					"path 500,600 500,300", "wait 0.3", "tap Back", "wait 0.3", "tap CycleDay", "wait 0.5", "show"));

				// Closes the cleaning message before the full StableCare run.
				game.Run("tap background", "wait 1");
				game.Run(StableCare);
				string next = game.Run("tap CycleDay", "wait 4", "show");

				// The new day advances the count by one, puts the mission on day 2, restores
				// energy to 100 and resets all three stable flags.
				Assert.Equal(day + 1, Record.Days);
				Assert.Equal(2, Record.Missions.First().CurrentDay);
				Assert.Equal(100, Record.Horses.First().Attributes.GetAttribute(HorseAttributeType.Energy).Value);
				Assert.Contains("  stable water no, food no, clean no\n", next);
			}
		}

		[Fact]
		public void J15_StableCareSetsFoodWaterAndCleanThroughTheStableMinigameAndSaves()
		{
			using (Game game = Start())
			{
				UnityEngine.Transform camera = HorseHotel.Camera.CameraController.Instance.cachedTransform;
				UnityEngine.Vector3 paddockView = camera.position;
				// A finger on the stable, and inside it on the starters and the water lever.
				Assert.StartsWith("menu MinigameStable\n", game.Run("path Stable", "wait 1", "show"));
				// The running minigame's target is the stable, which holds the cameras compared
				// below.
				StableController stable = (StableController)MinigameRuntimeManager.Current.Target;
				Assert.True(stable.CloseUpCamera.transform.position == camera.position);
				Assert.StartsWith("menu MinigameStableGiveFood\n", game.Run("tap GoToFood", "wait 1", "show"));
				Assert.True(stable.FoodCamera.transform.position == camera.position);
				Assert.StartsWith("menu MinigameStable\n", game.Run("tap Back", "wait 1", "show"));
				// Opening the food view and leaving without pulling the lever gives no food.
				Assert.False(LocalPlayer.Instance.HasFood);
				// Back in the paddock the stable takes its tap again.
				Assert.StartsWith("menu HUD\n", game.Run("tap Back", "wait 1", "show"));
				// After returning to the paddock, the stable must open again on a finger.
				Assert.StartsWith("menu MinigameStable\n", game.Run("path Stable", "wait 1", "show"));

				game.Run("path StartFood", "wait 1", "path 500,600 500,300", "wait 1");
				Assert.True(LocalPlayer.Instance.HasFood);
				game.Run("path StartWater", "wait 1", "path WaterLever", "wait 1", "path StartDirt", "wait 1", "path 300,400 700,400", "wait 1");

				string screen = game.Run("show");
				// With all three tasks done, the minigame closes to the HUD without Back being
				// tapped.
				Assert.StartsWith("menu HUD\n", screen);
				Assert.Contains("  stable water yes, food yes, clean yes\n", screen);
				Assert.Null(MinigameRuntimeManager.Current);
				Assert.True(paddockView == camera.position);

				// The flags must survive the save and a new start.
				game.Restart();
				Assert.Contains("  stable water yes, food yes, clean yes\n", game.Run("tap Play", "wait 1", "show"));
			}
		}
	}
}
