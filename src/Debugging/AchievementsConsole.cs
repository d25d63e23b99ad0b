/*
 * Draws the "Achievements" debug console tab: one row per achievement from AchievementsManager,
 * with its title, its progress against the target value, and buttons that report it as fully
 * unlocked or reset. The scroll position is kept in a field so it survives between OnGUI calls,
 * since immediate-mode GUI rebuilds the layout every frame.
 */
using System;
using elbeRo.Debugging.Console;
using elbeRo.Localization;
using elbeRo.Platform.Social.Achievements;
using UnityEngine;

using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Horses;
using HorseHotel.Platform.Social.Achievements;
using elbeRo.Singleton;

namespace HorseHotel.Debugging
{
    public class AchievementsConsole : AbstractConsole
    {
        public override string Name
        {
            get { return "Achievements"; }
        }
        
        private Vector2 achievementsScrollPosition;

        public override void OnGUI()
        {
            // The scroll view is opened and closed outside the manager check, so Begin and End
            // stay paired even when no manager exists.
            this.achievementsScrollPosition = GUILayout.BeginScrollView(this.achievementsScrollPosition);
            // Without an AchievementsManager instance the tab shows an empty scroll area.
            if (AchievementsManager.Instance)
            {
                foreach (HorseHotel.Platform.Social.Achievements.AchievementSettings achievement in (AchievementsManager.Instance.Achievements))
                {
                    GUILayout.BeginHorizontal(GUI.skin.box);
                    {
                        GUILayout.Label(achievement.Title);
                        GUILayout.FlexibleSpace();
                        GUILayout.Label(achievement.Progress + "/" + achievement.TargetValue, GUILayout.MinWidth(100f));
                        if (GUILayout.Button("Unlock"))
                        {
                            // Unlock reports progress 100 and Lock reports 0, both through the
                            // same ReportAchievement call.
                            AchievementsManager.Instance.ReportAchievement(achievement.AchievementsId, 100f, true);
                        }
                        if (GUILayout.Button("Lock"))
                        {
                            AchievementsManager.Instance.ReportAchievement(achievement.AchievementsId, 0f, true);
                        }
                    }
                    GUILayout.EndHorizontal();
                }
            }
            GUILayout.EndScrollView();
        }
    }
}
