// The host: plays Unity's part for the game, headless. It keeps the save under a data folder, adds the start to an empty
// GameObject, runs frames on simulated time and carries out the commands of README.md, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using elbeRo.Debugging.Console;
using elbeRo.UI.Window;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World;
using HorseHotel.GameLogic.World.Paddock;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HorseHotel.Host
{
	public sealed class Host
	{
		public const float FrameTime = 1f / 30f;

		public Host(string dataPath)
		{
			EngineLoop.Reset();
			Application.persistentDataPath = dataPath;
			new GameObject("Start").AddComponent<GameStart>();
			this.RunFrame();
		}

		public void RunFrame()
		{
			EngineLoop.RunFrame(FrameTime);
		}

		public void Wait(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++)
			{
				this.RunFrame();
			}
		}

		// Carries out one command line and returns what it shows; null for `quit`.
		public string Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				return "";
			}
			string rest = line.Trim().Substring(words[0].Length).Trim();
			try
			{
				return this.Execute(words, rest);
			}
			catch (NoActiveObjectException missing)
			{
				return missing.Message + "\n";
			}
		}

		string Execute(string[] words, string rest)
		{
			switch (words[0])
			{
				case "wait":
					this.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
					return "";
				case "tap":
					PointerInput.Tap(Find(rest));
					this.RunFrame();
					return "";
				case "drag":
					PointerInput.Drag(Find(words[1]), words.Skip(2).Select(Point).ToList(), this.RunFrame);
					return "";
				case "path":
					PointerInput.Path(words.Skip(1).Select(Point).ToList(), this.RunFrame);
					return "";
				case "key":
					UnityEngine.Input.PressKey(rest == "escape" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
					this.RunFrame();
					this.RunFrame();
					return "";
				case "gui":
					GUIHost.Press(rest);
					this.RunFrame();
					return GUIHost.LastPressTaken ? "" : "no button " + rest + "\n";
				case "cmd":
					string answer = TextConsole.Execute(rest);
					this.RunFrame();
					return answer + "\n";
				case "show":
					return Show();
				case "quit":
					PlayerPrefs.Save();
					return null;
				default:
					return "unknown command " + words[0] + "\n";
			}
		}

		// The active object with that name, or with that path (from a root, or ending in it).
		public static GameObject Find(string nameOrPath)
		{
			GameObject found = GameObject.Find(nameOrPath);
			if (found != null)
			{
				return found;
			}
			foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (transform.gameObject.activeInHierarchy && (PathOf(transform) + "/").EndsWith("/" + nameOrPath + "/"))
				{
					return transform.gameObject;
				}
			}
			throw new NoActiveObjectException("no active object " + nameOrPath);
		}

		// A name that no active object has: the command answers so and the host reads on.
		sealed class NoActiveObjectException : Exception
		{
			public NoActiveObjectException(string message) : base(message) { }
		}

		static string PathOf(Transform transform)
		{
			return transform.parent == null ? "/" + transform.name : PathOf(transform.parent) + "/" + transform.name;
		}

		static Vector2 Point(string text)
		{
			string[] xy = text.Split(',');
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
			{
				return new Vector2(x, float.Parse(xy[1], CultureInfo.InvariantCulture));
			}
			return PointerInput.ScreenPositionOf(Find(text));
		}

		// The screen: the active menus and dialogs with their buttons and texts, the world, and what the last IMGUI pass drew.
		public static string Show()
		{
			StringBuilder text = new StringBuilder();
			MenuManager menuManager = MenuManager.Instance;
			if (menuManager != null)
			{
				for (int i = 0; i < menuManager.transform.childCount; i++)
				{
					Transform window = menuManager.transform.GetChild(i);
					if (!window.gameObject.activeInHierarchy)
					{
						continue;
					}
					if (window.GetComponent<Menu>() != null)
					{
						text.Append("menu ").Append(window.name).Append('\n');
					}
					else if (window.GetComponent<IModalDialog>() != null)
					{
						text.Append("dialog ").Append(window.name).Append('\n');
					}
					else
					{
						continue;
					}
					ShowContent(window, text);
				}
			}
			ShowWorld(text);
			foreach (GUIHost.Drawn drawn in GUIHost.Controls)
			{
				text.Append("  gui ").Append(drawn).Append('\n');
			}
			return text.ToString();
		}

		// What a window shows: the objects that take a click, and the texts.
		static void ShowContent(Transform window, StringBuilder text)
		{
			foreach (Transform child in window.GetComponentsInChildren<Transform>())
			{
				if (child == window)
				{
					continue;
				}
				if (child.GetComponent<IPointerClickHandler>() != null)
				{
					text.Append("  button ").Append(child.name).Append('\n');
				}
				Text label = child.GetComponent<Text>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				{
					text.Append("  text ").Append(child.name).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
				}
			}
		}

		// The world: the player's record, horses with their attributes, parcels and collectibles.
		static void ShowWorld(StringBuilder text)
		{
			LocalPlayer player = LocalPlayer.Instance;
			if (!player.IsInitialized)
			{
				return;
			}
			text.Append("world\n");
			text.Append("  player credits ").Append(player.Record.Credits).Append(", day ").Append(player.Record.Days)
				.Append(", items ").Append(player.Record.Items.Count).Append('\n');
			text.Append("  stable water ").Append(player.HasWater ? "yes" : "no").Append(", food ").Append(player.HasFood ? "yes" : "no")
				.Append(", clean ").Append(player.IsClean ? "yes" : "no").Append('\n');
			foreach (HorseRecord horse in player.Record.Horses)
			{
				text.Append("  horse ").Append(horse.GetLocalizedName()).Append(": ")
					.Append(string.Join(", ", horse.Attributes.All.Select(a => a.Type + " " + a.Value))).Append('\n');
				// Where the horse is and what its AI graph is doing.
				if (horse.HorseController)
				{
					Transform body = horse.HorseController.HorseAgent.transform;
					elbeRo.GameObjectStateMachine.GameObjectRuntime ai = body.GetComponent<elbeRo.GameObjectStateMachine.GameObjectRuntime>();
					text.Append("    ai ").Append(ai != null && ai.Runtime != null && ai.Runtime.CurrentState != null ? ai.Runtime.CurrentState.UniqueName : "none")
						.Append(", at ").Append(body.position.x.ToString("0.0", CultureInfo.InvariantCulture))
						.Append(", ").Append(body.position.z.ToString("0.0", CultureInfo.InvariantCulture)).Append('\n');
				}
			}
			foreach (Parcel parcel in UnityEngine.Object.FindObjectsOfType<Parcel>().OrderBy(p => p.name))
			{
				bool unlocked = parcel.Record != null && parcel.Record.IsUnlocked;
				text.Append("  parcel ").Append(parcel.name).Append(unlocked ? ": unlocked" : ": locked, price " + parcel.Settings.CoinPrice).Append('\n');
			}
			foreach (Collectible collectible in UnityEngine.Object.FindObjectsOfType<Collectible>())
			{
				if (collectible.gameObject.activeInHierarchy && collectible.CollectibleRecord != null)
				{
					text.Append("  collectible ").Append(collectible.CollectibleRecord.ItemRecord.GetLocalizedName()).Append('\n');
				}
			}
		}
	}
}
