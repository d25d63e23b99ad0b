/*
 * On state enter, compares the recorded input points with the gesture of the current dressage
 * trick. A $1-style recognizer from the OneDollar library finds the best-matching gesture name,
 * and the result counts as a match only when that name equals the current trick's gesture name.
 * The outcome is written to isMatch, logged, drawn as debug lines, and announced as a Success or
 * Fail DressageTrickEvent that includes the trick and trickCount. The recognizer is built on first
 * use from every trick in the database and is then kept for this action instance.
 */
using System.Collections.Generic;
using elbeRo.Database;
using OneDollar;
using HorseHotel.Events.Minigame;
using HorseHotel.GameLogic.Minigames.Dressage;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.EventSystems;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Will check if an input list of TimePoints matches a SerializedGesture 
/// </summary>
namespace HorseHotel.GameLogic.Statemachine.Minigames.Dressage
{
    [AddComponentMenu("HorseHotel/Minigame/Dressage/Match Input to Dressage Trick")]
    public class MatchInputToDressageTrick : AbstractAction
    {
        [SerializeField]
        private InstanceParameter timePoints;

        [SerializeField]
        private InstanceParameter currentTrick;

        [SerializeField]
        private IntParameter trickCount;

        [SerializeField]
        private BoolParameter isMatch;

        /// <summary>
        /// Created lazily by InitRecognizer and reused on later entries, so tricks added to the
        /// database afterwards are not known to it.
        /// </summary>
        private Recognizer recognizer;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            isMatch.Value = Match();
        }

        private bool Match()
        {
            if (recognizer == null)
            {
                InitRecognizer();
            }

            DressageTrickSettings trickGesture = (DressageTrickSettings)currentTrick.Value;
            SerializedGesture gesture = trickGesture.Gesture;

            List<TimePoint> inputPoints = (List<TimePoint>)timePoints.Value;

            NBestList result = recognizer.Recognize(inputPoints, false);

            // Because the recognizer holds every trick's gesture, input that is closer to another
            // trick's gesture fails even if it resembles the requested one.
            bool success = result.Name.Equals(gesture.gestureName);

            DebugGestures(success, result, inputPoints, gesture);

            EventSystem.Instance.SendEvent<DressageTrickEvent>
                (e =>
                {
                    e.Trick = (DressageTrickSettings)currentTrick.Value;
                    e.TrickCount = trickCount.Value;
                    e.EventType = success ? DressageTrickEvent.DressageTrickEventType.Success : DressageTrickEvent.DressageTrickEventType.Fail;
                });
            return success;
        }

        private void DebugGestures(bool success, NBestList result, List<TimePoint> inputPoints, SerializedGesture trickGesture)
        {
            // Input points are drawn in red and the trick gesture in yellow, each for 3 seconds.
            // Both are in the coordinates they are stored in, which here means a flipped screen
            // space.
            Debug.Log((success ? "Matches " : "Doesn't Match ") + trickGesture.gestureName + (success ? string.Empty : " but looks like " + result.Name));

            for (int i = 0; i < inputPoints.Count - 1; i++)
            {
                Debug.DrawLine(inputPoints[i].ToVector2(), inputPoints[i + 1].ToVector2(), Color.red, 3);
            }

            for (int i = 0; i < trickGesture.points.Count - 1; i++)
            {
                Debug.DrawLine(trickGesture.points[i].ToVector2(), trickGesture.points[i + 1].ToVector2(), Color.yellow, 3);
            }
        }

        void InitRecognizer()
        {
            recognizer = new Recognizer();
            recognizer.ClearGestures();

            AbstractGenericObjectDatabase<DressageTrickSettings> dressageTrickDatabase;
            if (RuntimeDatabaseManager.TryGetDatabase<DressageTrickSettings>(out dressageTrickDatabase))
            {
                // Filters the database entries down to those that are DressageTrickSettings, so
                // the cast below yields a non-null trick.
                List<IIdAsset> trickGestures = dressageTrickDatabase.FindAll(e => (e as DressageTrickSettings) ? true : false);
                for (int i = 0; i < trickGestures.Count; i++)
                {
                    SerializedGesture currentGesture = (trickGestures[i] as DressageTrickSettings).Gesture;
                    recognizer.AddGesture(currentGesture.gestureName, currentGesture.points);
                }
            }
            else
            {
                // If no database is found, the recognizer stays empty but non-null, so it is not
                // rebuilt on later calls.
                Debug.LogError("No DressageTrick Database found to compare against");
            }
        }
    }
}
