// J16-J19 and J07: the close-up hub, brush, treat, medicine and the treat shop.
using System.Linq;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Player;
using UnityEngine;
using Xunit;

namespace HorseHotel.Tests
{
	public class MinigameCareTests
	{
		// The horse as the host finds it. Each close-up waits 4 s; the camera has reached the horse after half a second.
		const string Horse = "Horse(Clone)";

		// A game in the paddock with one horse from a mission (the Horses console), the tutorial skipped and its message closed.
		static Game GameWithHorse()
		{
			Game game = new Game();
			game.Run("tap Play", "wait 1", "gui Console", "gui Player", "gui Skip Tutorial", "gui Horses", "gui Add Horse with new type", "gui Console", "wait 1",
				"tap UITutorialMessage/background", "wait 1");
			return game;
		}

		static HorseRecord TheHorse()
		{
			return LocalPlayer.Instance.Record.Horses.First();
		}

		static int Value(HorseAttributeType type)
		{
			return TheHorse().Attributes.GetAttribute(type).Value;
		}

		internal static string[] Brush(params string[] zones)
		{
			// A second for the camera to step to the zone, then a stroke of three frames on it (the state is entered, the input is seen, the zone is passed).
			return zones.SelectMany(zone => new[] { "wait 1", "drag BrushItem" + string.Concat(Enumerable.Repeat(" " + Horse + "/" + zone, 3)) }).ToArray();
		}

		[Fact]
		public void J16_TappingAHorseOpensTheCloseUpAndBackReturnsToThePaddock()
		{
			using (Game game = GameWithHorse())
			{
				// A second horse makes room: it flees from the one in the close-up, which holds still.
				game.Run("gui Console", "gui Horses", "gui Add Horse with new type", "gui Console", "wait 1");
				UnityEngine.Transform camera = HorseHotel.Camera.CameraController.Instance.cachedTransform;
				UnityEngine.Vector3 paddockView = camera.position;
				game.Run("tap " + Horse, "wait 1");
				var states = LocalPlayer.Instance.Record.Horses.Select(horse => horse.HorseController.HorseAgent.GetComponent<elbeRo.GameObjectStateMachine.GameObjectRuntime>().Runtime.CurrentState.UniqueName);
				Assert.Equal(new[] { "Flee", "Hold" }, states.OrderBy(state => state));
				// The camera moves to the horse's close-up point.
				HorseController target = (HorseController)MinigameRuntimeManager.Current.Target;
				AbstractHorseAgent agent = target.HorseAgent;
				Assert.True(agent.transform.position + agent.CloseUpCamera.transform.localPosition == camera.position);

				string closeUp = game.Run("wait 3", "show");

				Assert.StartsWith("menu MinigameCloseUp\n", closeUp);
				foreach (string button in new[] { "Back", "BrushButton", "TreatButton", "MedicineButton", "DressageButton", "LungeButton", "JumpingButton", "PetButton", "HorseFileButton" })
				{
					Assert.Contains("  button " + button + "\n", closeUp);
				}
				Assert.Contains("  text HorseName: " + target.HorseRecord.GetLocalizedName() + "\n", closeUp);

				string paddock = game.Run("key escape", "wait 1", "show");

				Assert.StartsWith("menu HUD\n", paddock);
				Assert.Null(MinigameRuntimeManager.Current);
				Assert.True(paddockView == camera.position);
			}
		}

		[Fact]
		public void J16_TooLittleEnergyIsRefusedWithAMessage()
		{
			using (Game game = GameWithHorse())
			{
				// Each "-" takes 10 from every attribute that has 10 left: energy ends below the brush's cost.
				game.Run("gui Console", "gui Horses", "gui -", "gui -", "gui -", "gui -", "gui -", "gui -", "gui -", "gui -", "gui -", "gui Console");
				int energy = Value(HorseAttributeType.Energy);
				Assert.True(energy < 10);

				string screen = game.Run("tap " + Horse, "wait 4", "tap BrushButton", "wait 1", "show");

				Assert.StartsWith("menu MinigameCloseUp\n", screen);
				Assert.Contains("  text messageText: Your horse is too tired for that.\n", screen);
				Assert.Equal(energy, Value(HorseAttributeType.Energy));
			}
		}

		[Fact]
		public void J17_BrushingBodyManeFaceAndTailRaisesCareForEnergy()
		{
			using (Game game = GameWithHorse())
			{
				int care = Value(HorseAttributeType.Care), energy = Value(HorseAttributeType.Energy);

				// Back cancels: nothing changes.
				Assert.StartsWith("menu HUD\n", game.Run("tap " + Horse, "wait 4", "tap BrushButton", "wait 1", "tap Back", "wait 1", "show"));
				Assert.Equal(care, Value(HorseAttributeType.Care));

				// The progress dialog shows the zones brushed; the camera steps from zone to zone and goes back to the paddock.
				Vector3 paddock = UnityEngine.Camera.main.transform.position;
				game.Run("tap " + Horse, "wait 4");
				Vector3 view = UnityEngine.Camera.main.transform.position;
				Assert.Contains("dialog UIProgressDialog\n", game.Run("tap BrushButton", "wait 1", "show"));
				Assert.True(Vector3.Distance(view, UnityEngine.Camera.main.transform.position) > 1);
				game.Run(Brush("Body"));
				// The mane is brushed from the side it falls on.
				Assert.Equal(TheHorse().IsRightMane ? "RightMane" : "LeftMane", MinigameRuntimeManager.Current.CurrentState.UniqueName);
				string result = game.Run(Brush("Mane", "Face", "Tail").Concat(new[] { "show" }).ToArray());

				Assert.StartsWith("menu HUD\n", result);
				Assert.Contains("dialog UIMinigameResultDialog\n", result);
				Assert.DoesNotContain("dialog UIProgressDialog\n", result);
				Assert.Contains("  text deltaText: +10\n", result);
				Assert.Equal(care + 10, Value(HorseAttributeType.Care));
				Assert.Equal(energy - 10, Value(HorseAttributeType.Energy));
				Assert.Null(MinigameRuntimeManager.Current);
				game.Run("wait 1");
				Assert.True(Vector3.Distance(paddock, UnityEngine.Camera.main.transform.position) < 0.01f);
			}
		}

		[Fact]
		public void J07_PressingATreatTheHorseHasNoneOfOpensTheShopAndBuysWithCredits()
		{
			using (Game game = GameWithHorse())
			{
				string shop = game.Run("tap " + Horse, "wait 4", "tap TreatButton", "wait 1", "tap TreatItem(Clone)/Image", "wait 1", "show");

				Assert.Contains("dialog UIShopDialog\n", shop);
				Assert.Contains("  text priceText: 50\n  text itemTitleText: Apple\n", shop);

				// Unaffordable: refused; a treat the player has none of gives the horse nothing.
				int energy = Value(HorseAttributeType.Energy);
				game.Run("tap buyButton", "wait 1", "tap UIShopDialog/closeButton", "wait 1");
				Assert.Equal(0, LocalPlayer.Instance.Record.Credits);
				Assert.Equal(0, LocalPlayer.Instance.Record.Items.Count);
				Assert.StartsWith("menu MinigameTreat\n", game.Run("drag TreatItem(Clone) " + Horse + " " + Horse, "wait 0.5", "show"));
				Assert.Equal(energy, Value(HorseAttributeType.Energy));

				game.Run("tap TreatItem(Clone)/Image", "wait 1");

				LocalPlayer.Instance.AddCredits(100);
				game.Run("tap buyButton", "wait 1");
				Assert.Equal(50, LocalPlayer.Instance.Record.Credits);
				Assert.Equal("Item.Apple.Name", LocalPlayer.Instance.Record.Items.Single().ItemSettings.Name);
			}
		}

		[Fact]
		public void J18_DraggingAnOwnedTreatOntoTheHorseConsumesItAndRaisesItsAttribute()
		{
			using (Game game = GameWithHorse())
			{
				LocalPlayer.Instance.AddCredits(50);
				game.Run("tap " + Horse, "wait 4", "tap TreatButton", "wait 1", "tap TreatItem(Clone)/Image", "wait 1", "tap buyButton", "wait 1", "tap UIShopDialog/closeButton", "wait 1");
				Assert.StartsWith("menu MinigameTreat\n", game.Run("show"));
				int care = Value(HorseAttributeType.Care), energy = Value(HorseAttributeType.Energy);

				string result = game.Run("drag TreatItem(Clone) " + Horse + " " + Horse, "wait 0.5", "show");

				Assert.StartsWith("menu HUD\n", result);
				Assert.Contains("  text deltaText: +10\n", result);
				Assert.Equal(care + 10, Value(HorseAttributeType.Care));
				Assert.Equal(energy - 5, Value(HorseAttributeType.Energy));
				Assert.Equal(0, LocalPlayer.Instance.Record.Items.Count);
			}
		}

		[Fact]
		public void J19_ASickHorseGetsItsRemedyOnceADay()
		{
			using (Game game = GameWithHorse())
			{
				// Missions bring healthy or sick horses: a healthy one goes and another comes until one is sick.
				game.Run("gui Console", "gui Horses");
				for (int i = 0; i < 30 && TheHorse().Disease == HorseDisease.Healthy; i++)
				{
					game.Run("gui Kill", "gui Add Horse with new type");
				}
				game.Run("gui Console", "wait 1");
				Assert.NotEqual(HorseDisease.Healthy, TheHorse().Disease);
				int health = Value(HorseAttributeType.Health);

				game.Run("tap " + Horse, "wait 4", "tap MedicineButton", "wait 1");
				string result = game.Run("drag MedicineItem " + Horse + " " + Horse, "wait 0.5", "show");

				Assert.StartsWith("menu HUD\n", result);
				Assert.Contains("  text deltaText: +20\n", result);
				Assert.Equal(health + 20, Value(HorseAttributeType.Health));
				Assert.True(TheHorse().RecievedMedicineToday);

				// The same day again: refused, the close-up stays.
				string again = game.Run("wait 2", "tap " + Horse, "wait 4", "tap MedicineButton", "wait 1", "show");
				Assert.StartsWith("menu MinigameCloseUp\n", again);
				Assert.Equal(health + 20, Value(HorseAttributeType.Health));
			}
		}
	}
}
