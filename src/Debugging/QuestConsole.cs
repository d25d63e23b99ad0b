/*
 * Draws a two-column IMGUI debug panel for quests. The left column lists each quest record the
 * player holds, one boxed block per quest drawn by DrawQuestGUI. The right column lists all quest
 * settings from the runtime database, and a click starts that quest through
 * LocalPlayer.Instance.AcceptQuest. Unlike the other consoles, it reads only the live record of
 * LocalPlayer.Instance and draws nothing when that record is missing. The scroll positions and the
 * sorted quest cache persist between OnGUI calls.
 */
using elbeRo.Database;
using elbeRo.Debugging.Console;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests;
using HorseHotel.Database;
using HorseHotel.GameLogic.Quests.Records;
using System.Linq;
using UnityEngine;
using HorseHotel.Events.Quests;
using System;

namespace HorseHotel.Debugging
{
    public class QuestConsole : AbstractConsole
    {
        public override string Name
        {
            get
            {
                return "Quests";
            }
        }

        private Vector2 questScrollPosition;
        private Vector2 questListScrollPosition;
        /// <summary>
        /// Sorted by name and built once; allQuestContents mirrors it index for index.
        /// </summary>
        private QuestSettings[] allQuests;
        private GUIContent[] allQuestContents;

        public override void OnGUI()
        {
            PlayerRecord record = LocalPlayer.Instance.Record;

            if (record)
            {
                QuestRuntimeDatabase quests = record.Quests;

                using (new GUILayout.HorizontalScope())
                {
                    using (new GUILayout.VerticalScope("box", GUILayout.Width(450)))
                    {
                        GUILayout.Label("Quests");

                        questScrollPosition = GUILayout.BeginScrollView(questScrollPosition, false, true);

                        // A snapshot, so removing a quest from its block during this pass does not
                        // change the sequence being looped over.
                        var records = quests.ToArray();

                        foreach (var rec in records)
                        {
                            using (new GUILayout.VerticalScope(GUI.skin.window, GUILayout.Width(400)))
                            {
                                DrawQuestGUI(rec);
                            }
                        }

                        GUILayout.EndScrollView();
                    }

                    using (new GUILayout.VerticalScope("box"))
                    {
                        GUILayout.Label("All Quests");

                        questListScrollPosition = GUILayout.BeginScrollView(questListScrollPosition, false, true);

                        AbstractGenericObjectDatabase<QuestSettings> settings;

                        if (RuntimeDatabaseManager.TryGetDatabase<QuestSettings>(out settings))
                        {
                            if (allQuests == null)
                            {
                                // Sorted by the quest's name as it stands, with no localization
                                // lookup, unlike the item list.
                                allQuests = settings.OrderBy(quest => quest.name).ToArray();
                                allQuestContents = allQuests.Select(quest => new GUIContent(quest.name)).ToArray();
                            }

                            // One column; -1 means no cell is highlighted, and a click returns
                            // that cell's index only during that call.
                            var selectedIndex = GUILayout.SelectionGrid(-1, allQuestContents, 1);

                            if (selectedIndex >= 0)
                            {
                                // Each click makes a new record from the settings with 0 as its
                                // second argument, so repeated clicks accept separate records.
                                var newRecord = new QuestRecord(allQuests[selectedIndex], 0);

                                LocalPlayer.Instance.AcceptQuest(newRecord);
                            }
                        }

                        GUILayout.EndScrollView();
                    }
                }

            }
        }

        private void DrawQuestGUI(QuestRecord questRecord)
        {
            using (new GUILayout.VerticalScope(GUI.skin.box))
            {
                // Resets the GUI tint to white so each block draws with untinted colours.
                GUI.color = Color.white;

                GUILayout.Label(questRecord.Settings.name);

                if (GUILayout.Button("Finish"))
                {
                }

                if (GUILayout.Button("Progress + 1"))
                {
                }

                if (GUILayout.Button("Restart"))
                {
                }

                if (GUILayout.Button("Remove"))
                {
                    // Removes the quest through the live record; the loop in OnGUI is unaffected
                    // because it iterates a copy.
                    LocalPlayer.Instance.Record.RemoveQuest(questRecord);
                }
            }
        }
    }
}
