/*
 * Records the player's drawn gesture for the current dressage trick while the state is active.
 * Each update with input available adds a screen point and plays a looping input sound. Once the
 * count reaches half the trick gesture's point count, hasSufficientInput is set. When input stops,
 * the sound is stopped; on exit, the collected points are handed to resultTimePoints.
 */
using System;
using OneDollar;
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames.Dressage;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.Audio;
using elbeRo.Input;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Dressage
{
	[AddComponentMenu("HorseHotel/Minigame/Dressage/Get Input Time Points")]
    public class GetInputTimePoints : AbstractAction
    {
        [SerializeField]
        private InstanceParameter currentTrick;

        [SerializeField]
        private InstanceParameter resultTimePoints;

        [SerializeField]
        private BoolParameter hasSufficientInput;

        [SerializeField]
        private AudioObject inputSFX;

        private List<TimePoint> timePoints = new List<TimePoint>();
        /// <summary>
        /// The point count of the target gesture, cached on enter and used for the half-length
        /// threshold.
        /// </summary>
        private int gesturePointCount;

        private AudioObjectComponent inputSFXInstance;

        public override void OnStateEnter()
        {
			base.OnStateEnter();

            DressageTrickSettings trickGesture = (DressageTrickSettings) currentTrick.Value;
            // currentTrick must hold a DressageTrickSettings, or the cast throws.
            gesturePointCount = trickGesture.Gesture.points.Count;
            // Points and the flag from an earlier run are dropped so each attempt starts empty.
            timePoints.Clear();
            hasSufficientInput.Value = false;
        }

        public override void OnStateUpdated()
        {
			base.OnStateUpdated();

            if (InputHelper.IsInputAvailable())
            {
                Vector3 input = InputHelper.GetInputScreenPosition();
                // This flips Y so that the origin is at the top of the screen. On a
                // 1080-pixel-high screen, y = 100 becomes 980.
                input.y = Screen.height - input.y;

                // Every sample is stored with a timestamp of 0.
                timePoints.Add(new TimePoint(input, 0));

                // Example: a 30-point gesture needs 15 samples. The flag is only ever set to true
                // here and is reset on enter.
                if (timePoints.Count >= (gesturePointCount * 0.5f))
                {
                    hasSufficientInput.Value = true;
                }

                // The sound is started once per continuous stroke, and the null check stops it
                // from being restarted each frame.
                if (inputSFXInstance == null)
                {
                    inputSFXInstance = AudioManager.Play(inputSFX);
                }
            }
            else if (inputSFXInstance)
            {
                inputSFXInstance.Stop(true);
                inputSFXInstance = null;
            }
        }

        public override void OnStateExit()
        {
			base.OnStateExit();

            Debug.Log("Set timepoints " + timePoints.Count);
            resultTimePoints.Value = timePoints;

            // Stops the sound if the state exits while input is still held.
            if (inputSFXInstance)
            {
                inputSFXInstance.Stop(true);
                inputSFXInstance = null;
            }
        }
    }
}
