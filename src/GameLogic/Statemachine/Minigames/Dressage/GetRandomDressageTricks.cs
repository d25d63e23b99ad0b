/*
 * On state enter, fetches the runtime dressage trick database and writes a random selection of
 * tricks, sized by trickCount, into dressageTricks. If the database cannot be found, the output
 * keeps its earlier value.
 */
using System;
using HorseHotel.GameLogic.Minigames.Dressage;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.Database;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Dressage
{
	[AddComponentMenu("HorseHotel/Minigame/Dressage/Get Random Dressage Tricks")]
    public class GetRandomDressageTricks : AbstractAction
    {
        [SerializeField]
        private IntParameter trickCount;

        [SerializeField]
        private InstanceParameter dressageTricks;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            AbstractGenericObjectDatabase<DressageTrickSettings> dressageTrickDatabase;
            if (RuntimeDatabaseManager.TryGetDatabase<DressageTrickSettings>(out dressageTrickDatabase))
            {
                // The generic database must actually be a DressageTrickDatabase, or this cast
                // throws.
                dressageTricks.Value = ((DressageTrickDatabase)dressageTrickDatabase).GetRandomTricks(trickCount);
            }
        }
    }
}
