/*
 * Draws an IMGUI debug panel of one-shot player actions: switching language, deleting player prefs
 * and cloud saves, requesting a review, resetting the daily spin, clearing the inventory, jumping
 * the first tutorial to its end state, and adding or removing credits. Each button acts only
 * during the call in which it is clicked. The chosen language index is the only state kept between
 * calls. Actions that need the player record use the live one when the player is initialized and
 * load one otherwise.
 */
using UnityEngine;
using elbeRo.Debugging.Console;
using elbeRo.Platform;
using elbeRo.Localization;
using System.Linq;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Tutorial;
using System;
using HorseHotel.Platform;

namespace HorseHotel.Debugging
{
    public class PlayerConsole : AbstractConsole
    {
        public override string Name
        {
            get
            {
                return "Player";
            }
        }

        /// <summary>
        /// Starts at 0, so the first language is highlighted until one is picked here.
        /// </summary>
        private int languageIndex;

        public override void OnGUI()
        {
            GUILayout.BeginVertical();

            GUILayout.BeginHorizontal();

            int newLangIndex = GUILayout.SelectionGrid(languageIndex, Localizer.Languages, 3);

            // Writing CurrentLanguage only when the selection changes avoids setting it again on
            // every GUI call.
            if (languageIndex != newLangIndex)
            {
                languageIndex = newLangIndex;

                Localizer.CurrentLanguage = Localizer.Languages[languageIndex];
            }

            GUILayout.EndHorizontal();

            if (GUILayout.Button("Clear PlayerPrefs"))
            {
                PlayerPrefsManager.DeleteAll();

                CloudSave.DeleteAll();
            }

            if(GUILayout.Button("Request Review"))
            {
                LocalPlayer.ReviewRequest();
            }

            if (GUILayout.Button("Reset Daily Spin"))
            {
                var record = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

                if (record)
                {
                    // Moves the next allowed spin time to the present moment.
                    record.NextSpinTime = DateTime.Now;
                }
            }

            if (GUILayout.Button("Clear Inventory"))
            {
                var record = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

                if (record)
                {
                    record.Items.Clear();
                }
            }

            if (GUILayout.Button("Skip Tutorial"))
            {
                var record = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

                if (record)
                {
                    // Only the first tutorial record is advanced; when there is none, nothing
                    // happens.
                    var tutorial = record.Tutorials.FirstOrDefault();

                    if (tutorial)
                    {
                        var tutorialRuntime = tutorial.Runtime;

                        // A tutorial with a runtime is moved through the runtime's state machine;
                        // otherwise the record's state is set from the tutorial asset's machine,
                        // in both cases to the state named 'Save at End'.
                        if (tutorialRuntime)
                        {
                            var targetState = tutorialRuntime.TutorialStateMachine.FindStateByName("Save at End");

                            tutorialRuntime.SetState(targetState);
                        }
                        else
                        {
                            var targetState = tutorial.Tutorial.TutorialStateMachine.FindStateByName("Save at End");

                            tutorial.SetState(targetState);
                        }
                    }
                }
            }

            // This horizontal group and the vertical group opened at the top must be closed in
            // reverse order below.
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Add 10.000 Credits"))
            {
                LocalPlayer.Instance.AddCredits(10000);
            }

            if (GUILayout.Button("Remove 10.000 Credits"))
            {
                LocalPlayer.Instance.RemoveCredits(10000);
            }

            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }
    }
}
