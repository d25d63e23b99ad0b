/*
 * Draws the "Horses" debug console tab for inspecting and changing the local player's horses. It
 * shows the preferred horse types queued for the player and offers a button that unlocks every
 * horse type not yet unlocked and then spawns a horse from a freshly rolled mission. Below that
 * sits a horizontal scroll of one panel per horse, with its attributes, bulk attribute changes, a
 * kill button and mission day controls. Nothing is drawn until LocalPlayer is initialized, because
 * every part reads LocalPlayer.Instance.Record.
 */
using System;
using System.Collections.Generic;
using elbeRo.Debugging.Console;
using elbeRo.Database;
using elbeRo.Localization;
using elbeRo.Singleton;

using UnityEngine;

using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.Debugging
{
    public class HorseConsole : AbstractConsole
    {
        public override string Name
        {
            get { return "Horses"; }
        }

        /// <summary>
        /// Filled once, on the first draw after initialization, and never refreshed afterwards.
        /// </summary>
        private List<HorseSettings> horseSettingsList;

        private Vector2 horsesScrollPosition;

        public override void OnGUI()
        {
            if (!LocalPlayer.Instance.IsInitialized)
                return;

            RuntimeDatabaseManager.TryGetDatabase<HorseSettings>(out AbstractGenericObjectDatabase<HorseSettings> horseSettingsDatabase);

            if (this.horseSettingsList == null)
            {
                // The always-true predicate takes every entry, and ConvertAll casts each one to
                // HorseSettings.
                this.horseSettingsList = horseSettingsDatabase.FindAll(s => true).ConvertAll(horse => horse as HorseSettings);
            }

            if (LocalPlayer.Instance.Record.PreferredHorseTypes.Count > 0)
            {
                string label = "Next Preferred Horse Type(s): ";

                string horseTypes = string.Empty;

                foreach (HorseType type in LocalPlayer.Instance.Record.PreferredHorseTypes)
                {
                    // Every type is followed by ", ", so two types show as "A, B, " with a
                    // trailing separator.
                    horseTypes += type.ToString() + ", ";
                }

                GUILayout.Label(label + horseTypes);
            }

            if (GUILayout.Button("Add Horse with new type"))
            {
                List<HorseSettings> horseSettings = HorseDatabase.GetAllHorseSettings();
                for (int i = 0; i < horseSettings.Count; i++)
                {
                    HorseSettings horseSetting = horseSettings[i];
                    // The unlocked types form a bit set, and a setting counts as unlocked only
                    // when all of its type bits are present. For example, unlocked 0b011 and type
                    // 0b100 give 0 after the AND, which differs from 0b100, so that type is
                    // unlocked here.
                    if ((LocalPlayer.Instance.Record.UnlockedHorseTypes & horseSetting.HorseType) != horseSetting.HorseType)
                    {
                        LocalPlayer.Instance.UnlockHorses(horseSetting);
                    }
                }

                // generate a new horse with the new type!
                MissionSettings missionSetting = MissionDatabase.GetRandomMission(LocalPlayer.Instance);
                // The mission is added to the player before its horse, and the horse is spawned
                // only after both records exist.
                MissionRecord rolledMission = MissionManager.Instance.GenerateMission(LocalPlayer.Instance, missionSetting);
                LocalPlayer.Instance.Record.AddMission(rolledMission);
                LocalPlayer.Instance.Record.AddHorse(rolledMission.Horse);
                HorseManager.SpawnHorse(rolledMission.Horse, false);
            }

            this.horsesScrollPosition = GUILayout.BeginScrollView(this.horsesScrollPosition);
            {
                GUILayout.BeginHorizontal();
                {
                    // The horses are copied into a new list first, because the Kill button inside
                    // DrawHorseGUI removes a horse from the player's collection while this loop is
                    // still running.
                    List<HorseRecord> horseRecordList = new List<HorseRecord>();
                    horseRecordList.AddRange(LocalPlayer.Instance.Record.Horses);

                    foreach (HorseRecord horseRecord in horseRecordList)
                    {
                        // Each horse gets an 800-pixel-wide panel, and the panels sit side by side
                        // in the horizontal scroll.
                        GUILayout.BeginVertical(GUI.skin.window, GUILayout.Width(800f));
                        {
                            DrawHorseGUI(horseRecord);
                        }
                        GUILayout.EndVertical();
                    }
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndScrollView();
        }

        private void DrawHorseGUI(HorseRecord horseRecord)
        {
            GUILayout.BeginVertical(GUI.skin.box);
            {
                GUI.color = Color.white;
                GUILayout.Label(horseRecord.GetLocalizedName() + " (" + horseRecord.Settings.HorseType + ")");
                GUI.color = Color.white;
                GUILayout.BeginHorizontal();
                {
                    // Shows one 75-pixel label per HorseAttributeType enum value, read from the
                    // horse's attribute set.
                    Array attributesTypes = Enum.GetValues(typeof(HorseAttributeType));
                    
                    for (int i = 0; i < attributesTypes.Length; i++)
                    {
                        HorseAttribute atttribute = horseRecord.Attributes.GetAttribute((HorseAttributeType)attributesTypes.GetValue(i));
                    
                        GUILayout.Label(atttribute.Type.ToString() + " " + atttribute.Value, GUILayout.Width(75f));
                    }

                    GUILayout.FlexibleSpace();
                    if (GUILayout.Button("+", GUILayout.Width(25f)))
                    {
                        // The attribute types are combined with | so one call changes all six
                        // named attributes by 10; the "-" button does the same with -10.
                        horseRecord.AddRemoveAttribute(HorseAttributeType.Health | HorseAttributeType.Trust | HorseAttributeType.Agility | HorseAttributeType.Strength | HorseAttributeType.Care | HorseAttributeType.Energy, 10);
                    }
                    if (GUILayout.Button("-", GUILayout.Width(25f)))
                    {
                        horseRecord.AddRemoveAttribute(HorseAttributeType.Health | HorseAttributeType.Trust | HorseAttributeType.Agility | HorseAttributeType.Strength | HorseAttributeType.Care | HorseAttributeType.Energy, -10);
                    }
                }
                GUILayout.EndHorizontal();

                if (GUILayout.Button("Kill"))
                {
                    // The record is removed from the player first. A scene object exists to
                    // destroy only when the horse has a controller.
                    LocalPlayer.Instance.Record.RemoveHorse(horseRecord);
                    if (horseRecord.Controller != null)
                    {
                        HorseManager.DestroyHorse((HorseController)horseRecord.Controller);
                    }
                }

                // Mission controls are greyed out when the horse has no mission, so their handlers
                // only run with Mission set. GUI.enabled is restored at the end, so later controls
                // are not disabled.
                GUI.enabled = horseRecord.Mission != null;
                if (GUILayout.Button("Finish Mission"))
                {
                    // Setting the current day to the duration makes the mission look complete
                    // before TryFinishMission is asked to finish it.
                    horseRecord.Mission.CurrentDay = horseRecord.Mission.Duration;
                    LocalPlayer.Instance.TryFinishMission(horseRecord.Mission, null);
                }
                GUILayout.BeginHorizontal();
                GUILayout.Label("Current Day");
                GUILayout.FlexibleSpace();
                // Shows "current/duration" when the horse has a mission, or "-" when it has none.
                GUILayout.Label(horseRecord.Mission != null ? horseRecord.Mission.CurrentDay + "/" + horseRecord.Mission.Duration : "-");
                if (GUILayout.Button("+", GUILayout.Width(25f)))
                {
                    // Steps the mission day by one per click, in either direction, with no limits
                    // applied in this code.
                    horseRecord.Mission.CurrentDay++;
                }
                if (GUILayout.Button("-", GUILayout.Width(25f)))
                {
                    horseRecord.Mission.CurrentDay--;
                }
                GUILayout.EndHorizontal();
                GUI.enabled = true;
            }
            GUILayout.EndVertical();
        }
    }
}
