/*
 * Keeps one TutorialRecord per TutorialStateMachineController and creates a record the first time
 * a tutorial asks for one.
 */
using System.Runtime.Serialization;
using elbeRo.Database;
using HorseHotel.GameLogic.Tutorial;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class TutorialRuntimeDatabase : RuntimeDatabase<TutorialRecord>
    {
        public TutorialRuntimeDatabase(TutorialRuntimeDatabase rhs) : base(rhs) { }

        public TutorialRuntimeDatabase() : base() { }

        public TutorialRecord LoadOrCreateRecord(TutorialStateMachineController tutorial)
        {
            // Matching is by controller reference, so each controller maps to a single record.
            TutorialRecord tutorialRecord = FindFirst(r => r.Tutorial == tutorial);

            if (!tutorialRecord)
            {
                // A new record is added right away, so repeated calls for the same tutorial return
                // that same record.
                tutorialRecord = new TutorialRecord(tutorial);
                this.Add(tutorialRecord);
            }

            return tutorialRecord;
        }

        public TutorialRecord LoadOrCreateRecord(string settingsId)
        {
            // If the Id resolves to no controller asset, null is returned and nothing is added.
            if (RuntimeDatabaseManager.TryGetAsset(settingsId, out TutorialStateMachineController tutorial))
            {
                return this.LoadOrCreateRecord(tutorial);
            }

            return null;
        }
    }

}
