/*
 * Builds the ordered trick list for a lunge session: random beginning tricks first, then middle
 * ones, then end ones, each group drawn from the lunge trick database by phase with its own count.
 * The result is a Queue of LungeTrickSettings stored in an instance parameter, from which later
 * states take one trick at a time. If the database cannot be found, the parameter is left as it
 * was.
 */
using System.Collections.Generic;
using elbeRo.Database;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Minigames.Dressage;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.Minigames.Lunge;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Dressage
{
    [AddComponentMenu("HorseHotel/Minigame/Lunge/Get Random Lunge Tricks")]
    public class GetRandomLungeTricks : AbstractAction
    {
        // -------------------------------------------
        // Serialized Variables
        // -------------------------------------------
        [SerializeField]
        private IntParameter beginningTrickCount;
        [SerializeField]
        private IntParameter middleTrickCount;
        [SerializeField]
        private IntParameter endTrickCount;

        [SerializeField]
        private InstanceParameter lungeTricks;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            AbstractGenericObjectDatabase<LungeTrickSettings> trickDB;
            // TryGetDatabase looks the database up by its element type; the result is then cast to
            // LungeTrickDatabase to reach GetRandomTricks.
            if (RuntimeDatabaseManager.TryGetDatabase(out trickDB))
            {
                // Each of the three queries keeps only tricks whose Phase matches its group.
                Queue<LungeTrickSettings> beginningTrickQueue = ((LungeTrickDatabase)trickDB).GetRandomTricks(beginningTrickCount, e => (e as LungeTrickSettings).Phase == LungeTrickPhase.Beginning);
                Queue<LungeTrickSettings> middleTrickQueue = ((LungeTrickDatabase)trickDB).GetRandomTricks(middleTrickCount, e => (e as LungeTrickSettings).Phase == LungeTrickPhase.Middle);
                Queue<LungeTrickSettings> endTrickQueue = ((LungeTrickDatabase)trickDB).GetRandomTricks(endTrickCount, e => (e as LungeTrickSettings).Phase == LungeTrickPhase.End);

                Queue<LungeTrickSettings> sortedTricks = new Queue<LungeTrickSettings>();

                // The loop runs once per requested trick and drains the queues in phase order, so
                // counts of 2, 1 and 1 give beginning, beginning, middle, end. If a query returned
                // fewer tricks than asked, the last iterations find every queue empty and add
                // nothing, so the result can be shorter than the requested total.
                for (int i = 0; i < (beginningTrickCount + middleTrickCount + endTrickCount); i++)
                {
                    if (beginningTrickQueue.Count > 0)
                    {
                        sortedTricks.Enqueue(beginningTrickQueue.Dequeue());
                    }
                    else if (middleTrickQueue.Count > 0)
                    {
                        sortedTricks.Enqueue(middleTrickQueue.Dequeue());
                    }
                    else if (endTrickQueue.Count > 0)
                    {
                        sortedTricks.Enqueue(endTrickQueue.Dequeue());
                    }
                }

                lungeTricks.Value = sortedTricks;

                foreach (LungeTrickSettings trick in sortedTricks)
                {
                    Debug.Log("Chosen Trick " + trick.Phase + " " + trick.name);
                }
            }
        }
    }
}
