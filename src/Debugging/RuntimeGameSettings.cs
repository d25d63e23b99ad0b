/*
 * Registers text commands with TextConsole and implements their handlers. Each handler receives
 * the words after the command as args and returns the text to show as the result. Initialize must
 * run before any of these commands exists. Handlers read args[0] as a flag such as --save or
 * --size and an optional args[1] as its value, and fall back to 'try --help' for anything they do
 * not match.
 */
using System.Collections;
using System.Text;
using elbeRo.Debugging.Console;
using elbeRo.General;
using elbeRo.Platform;
using elbeRo.Serialization;
using HorseHotel.GameLogic.Player;
using UnityEngine;

using Color = UnityEngine.Color;
using Coroutine = elbeRo.General.Coroutine;

namespace HorseHotel.Debugging
{
    public static class RuntimeGameSettings
    {
        static RuntimeGameSettings()
        {
        }

        public static void Initialize()
        {
            // Each name is bound to the handler that receives its arguments.
            TextConsole.Register("help", PrintHelp);
            TextConsole.Register("rosebud", AddCredits);
            TextConsole.Register("playerprefs", HandlePlayerPrefsCommands);
            TextConsole.Register("player", HandlePlayerCommands);
            TextConsole.Register("screenshot", HandleScreenshotCommands);
            TextConsole.Register("achievements", HandleAchievementsCommands);
            TextConsole.Register("stats", HandleStatsCommands);
        }

        private static string PrintHelp(string[] args)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("help\n");
            builder.Append("rosebud - 1000 credits\n");
            builder.Append("playerprefs - playerprefs commands\n");
            builder.Append("screenshot - screen shot commands\n");
            builder.Append("achievements - screen shot commands\n");
            builder.Append("stats - game client stats commands\n");

            return builder.ToString();
        }

        private static string AddCredits(params string[] args)
        {
            // Adds a fixed 1000 credits and ignores any arguments.
            LocalPlayer.Instance.AddCredits(1000);

            return "1000 Credits Added";
        }

        #region PlayerPrefs
        private static string HandlePlayerPrefsCommands(params string[] args)
        {
            // Example: 'playerprefs --delete foo' deletes key foo, while '--delete' with no key
            // falls through the --help check to the default reply.
            if (args.Length > 0)
            {
                if (args[0] == "--deleteall")
                {
                    PlayerPrefsManager.DeleteAll();

                    return "PlayerPrefs all deleted";
                }
                else if (args[0] == "--delete")
                {
                    if (args.Length > 1)
                    {
                        PlayerPrefsManager.DeleteKey(args[1]);

                        return "PlayerPrefs key deleted: " + args[1];
                    }
                }
                if (args[0] == "--help")
                {
                    return "--skip - skip tutorial";
                }
            }

            return "try --help";
        }
        #endregion

        #region Player Commands
        private static string HandlePlayerCommands(params string[] args)
        {
            if (args.Length > 0)
            {
                // '--save' writes the save game at once; '--load' loads only when at least one
                // more argument follows, and that argument is not read.
                if (args[0] == "--save")
                {
                    LocalPlayer.Instance.Save();

                    return "Savegame saved.";
                }
                else if (args[0] == "--load")
                {
                    if (args.Length > 1)
                    {
                        LocalPlayer.Instance.Load();
                        return "Savegame loaded.";
                    }
                }
            }

            return "try --help";
        }
        #endregion

        #region Screenshot Stuff
        private static string HandleScreenshotCommands(params string[] args)
        {
            // Defaults to 1 when no '--size N' is given; int.TryParse leaves 0 when N is not a
            // number, so '--size x' yields 0.
            int size = 1;

            if (args.Length > 1)
            {
                if (args[0] == "--size")
                {
                    int.TryParse(args[1], out size);
                }
            }

            // The coroutine keeps running after this returns, so the reply is an empty string
            // rather than a result.
            Coroutine.Create(TakeScreenshot(size));

            return string.Empty;
        }

        private static IEnumerator TakeScreenshot(int size = 1)
        {
            yield return new WaitForEndOfFrame();
        }
        #endregion Screenshot stuff

        #region Achievements
        private static string HandleAchievementsCommands(params string[] args)
        {
            return "try --help";
        }
        #endregion

        #region Stats
        private static string HandleStatsCommands(params string[] args)
        {
            // With no arguments the switch value is null, which matches no case and reaches the
            // default reply.
            switch (args.Length > 0 ? args[0] : null)
            {
                case "--show":
                    int value;
                    if (args.Length > 1 && int.TryParse(args[1], out value))
                    {
                        // Any nonzero number reads as enabled, e.g. '--show 2' gives 'stats
                        // display enabled: True'; a value that is not a number falls through to
                        // the default reply.
                        return "stats display enabled: " + (value != 0);
                    }
                    break;
            }

            return "try --help";
        }
        #endregion Stats
    }
}
