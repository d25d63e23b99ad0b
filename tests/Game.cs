// The game as the host runs it, for a test: its own save folder, the start, frames and the host's commands.
using System;
using System.IO;
using System.Reflection;
using HorseHotel.GameLogic.Player;
using Xunit;

// The engine is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HorseHotel.Tests
{
	public sealed class Game : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Host.Host host;

		public Game()
		{
			// The same random numbers each run: a test sees the same horses, missions and paths.
			UnityEngine.Random.InitState(1);
			host = new Host.Host(DataPath);
		}

		// Runs the command lines and gives back what they showed.
		public string Run(params string[] lines)
		{
			string shown = "";
			foreach (string line in lines)
			{
				shown += host.Execute(line);
			}
			return shown;
		}

		// `quit`, and the process ends: the player goes with it. Then a new start on the same save.
		public void Restart()
		{
			Run("quit");
			EndProcess();
			host = new Host.Host(DataPath);
		}

		static void EndProcess()
		{
			if (LocalPlayer.Instance.IsInitialized)
			{
				LocalPlayer.Instance.Shutdown();
			}
			// GameSettings keeps its loaded asset in a static; a new process loads it afresh (else its items are the old start's).
			typeof(GameLogic.GameSettings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		public void Dispose()
		{
			EndProcess();
			if (Directory.Exists(DataPath))
			{
				Directory.Delete(DataPath, true);
			}
		}
	}
}
