// J20-J23: dressage, lunge, jumping and pet, each started from the close-up as a player does.
using System;
using System.Globalization;
using System.Linq;
using elbeRo.StateMachine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.Dressage;
using HorseHotel.GameLogic.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace HorseHotel.Tests
{
	public class MinigameTrainingTests
	{
		// A new game with one horse in the paddock (Horses console), its close-up open and the given activity pressed.
		static HorseRecord Start(Game game, string button)
		{
			game.Run("tap Play", "wait 1", "gui Console", "gui Player", "gui Skip Tutorial", "gui Horses", "gui Add Horse with new type", "gui Console", "wait 1");
			game.Run("tap Horse(Clone)", "wait 1", "tap " + button, "wait 0.5");
			return LocalPlayer.Instance.Record.Horses.FindFirst(h => true);
		}

		static int Value(HorseRecord horse, HorseAttributeType type)
		{
			return horse.Attributes.GetAttribute(type).Value;
		}

		// Back in the paddock: no minigame runs and the HUD shows.
		static void AssertBackInThePaddock(Game game)
		{
			Assert.Null(MinigameRuntimeManager.Current);
			Assert.StartsWith("menu HUD\n", game.Run("show"));
		}

		// The `path` command that draws the trick's gesture (its points are top-down; screen y grows upward).
		static string Draw(DressageTrickSettings trick)
		{
			return "path " + string.Join(" ", trick.Gesture.points.Select(p => (300 + 4 * p.x).ToString(CultureInfo.InvariantCulture) + "," + (1320 - 4 * p.y).ToString(CultureInfo.InvariantCulture)));
		}

		static DressageTrickSettings CurrentTrick()
		{
			return (DressageTrickSettings)((StateMachineController)MinigameRuntimeManager.Current.Controller).GetParameter("CurrentTrick").ObjectValue;
		}

		[Fact]
		public void J20_DressageRewardsEachMatchingGestureAndNotAnother()
		{
			using (Game game = new Game())
			{
				HorseRecord horse = Start(game, "DressageButton");
				int agility = Value(horse, HorseAttributeType.Agility), energy = Value(horse, HorseAttributeType.Energy);
				Assert.Contains("menu MinigameDressage\n", game.Run("show"));

				string shown = game.Run(Draw(CurrentTrick()), "wait 0.2", "show");
				Assert.Contains("  text deltaText: +10\n", shown);
				Assert.Equal(agility + 10, Value(horse, HorseAttributeType.Agility));

				DressageTrickSettings other = Resources.LoadAll<DressageTrickSettings>("DressageTricks").First(t => t.Gesture.gestureName != CurrentTrick().Gesture.gestureName);
				game.Run(Draw(other), "wait 1.5");
				Assert.Equal(agility + 10, Value(horse, HorseAttributeType.Agility));

				game.Run(Draw(CurrentTrick()), "wait 1");
				Assert.Equal(agility + 20, Value(horse, HorseAttributeType.Agility));
				Assert.Equal(energy - 20, Value(horse, HorseAttributeType.Energy));
				AssertBackInThePaddock(game);
			}
		}

		[Fact]
		public void J21_LungeRewardsTapsInTimeAndNotMisses()
		{
			using (Game game = new Game())
			{
				HorseRecord horse = Start(game, "LungeButton");
				int trust = Value(horse, HorseAttributeType.Trust), energy = Value(horse, HorseAttributeType.Energy);

				// The first trick's circle (neck, 0.5-2.5 s) is tapped in time.
				Assert.Contains("  button Circle\n", game.Run("wait 1", "show"));
				Assert.Contains("  text deltaText: +10\n", game.Run("tap Circle", "wait 0.2", "show"));
				// The second trick's two circles run out untapped.
				game.Run("wait 3.5");
				Assert.Equal(trust + 10, Value(horse, HorseAttributeType.Trust));
				// The last trick's circle (back) is tapped in time.
				game.Run("wait 1", "tap Circle", "wait 1");

				Assert.Equal(trust + 20, Value(horse, HorseAttributeType.Trust));
				Assert.Equal(energy - 20, Value(horse, HorseAttributeType.Energy));
				AssertBackInThePaddock(game);
			}
		}

		[Fact]
		public void J22_JumpingClearsEachObstacleWithTheJumpButton()
		{
			using (Game game = new Game())
			{
				HorseRecord horse = Start(game, "JumpingButton");
				int strength = Value(horse, HorseAttributeType.Strength), energy = Value(horse, HorseAttributeType.Energy);
				Assert.Contains("dialog UICountdownDialog\n", game.Run("show"));
				// The horse's AI holds it at the start through the countdown.
				Vector3 start = horse.HorseController.HorseAgent.transform.position;
				game.Run("wait 2");
				Assert.Equal(start, horse.HorseController.HorseAgent.transform.position);

				// The horse runs the course (z -32 to -10) past two obstacles (at -26 and -14); a jump near each clears it.
				// The camera follows the horse's run.
				game.Run("wait 6");
				Assert.True(Vector3.Distance(UnityEngine.Camera.main.transform.position, horse.HorseController.HorseAgent.transform.position) < 8);
				game.Run("tap Jump", "wait 8", "tap Jump", "wait 5");

				Assert.Equal(strength + 10, Value(horse, HorseAttributeType.Strength));
				Assert.Equal(energy - 20, Value(horse, HorseAttributeType.Energy));
				AssertBackInThePaddock(game);
				Assert.NotNull(horse.HorseController);
			}
		}

		[Fact]
		public void J22_JumpingWithAnObstacleFailedScoresTooLowForTheReward()
		{
			using (Game game = new Game())
			{
				HorseRecord horse = Start(game, "JumpingButton");
				int strength = Value(horse, HorseAttributeType.Strength), energy = Value(horse, HorseAttributeType.Energy);

				game.Run("wait 8", "tap Jump", "wait 13");

				Assert.Equal(strength, Value(horse, HorseAttributeType.Strength));
				Assert.Equal(energy - 20, Value(horse, HorseAttributeType.Energy));
				AssertBackInThePaddock(game);
			}
		}

		[Fact]
		public void J23_PetIsAStrokeOfTheHorse()
		{
			using (Game game = new Game())
			{
				HorseRecord horse = Start(game, "PetButton");
				int trust = Value(horse, HorseAttributeType.Trust), energy = Value(horse, HorseAttributeType.Energy);
				Assert.Contains("menu MinigamePet\n", game.Run("show"));

				// A swipe beside the horse is no stroke; one over it is.
				Vector2 body = PointerInput.ScreenPositionOf(GameObject.Find("Horse(Clone)/Body"));
				Assert.Contains("menu MinigamePet\n", game.Run(FormattableString.Invariant($"path {body.x - 100},1900 {body.x},1900 {body.x + 100},1900"), "wait 0.1", "show"));
				string shown = game.Run(FormattableString.Invariant($"path {body.x - 100},{body.y} {body.x},{body.y} {body.x + 100},{body.y}"), "wait 0.1", "show");

				Assert.Contains("  text deltaText: +5\n", shown);
				Assert.Equal(trust + 5, Value(horse, HorseAttributeType.Trust));
				Assert.Equal(energy - 5, Value(horse, HorseAttributeType.Energy));
				AssertBackInThePaddock(game);
			}
		}

		[Theory]
		[InlineData("DressageButton")]
		[InlineData("LungeButton")]
		[InlineData("JumpingButton")]
		[InlineData("PetButton")]
		public void BackCancelsWithoutCostOrReward(string button)
		{
			using (Game game = new Game())
			{
				HorseRecord horse = Start(game, button);
				string before = string.Join(",", horse.Attributes.All.Select(a => a.Value));

				game.Run("wait 4", "tap Back", "wait 0.5");

				Assert.Equal(before, string.Join(",", horse.Attributes.All.Select(a => a.Value)));
				AssertBackInThePaddock(game);
			}
		}
	}
}
