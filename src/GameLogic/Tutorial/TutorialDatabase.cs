/*
 * Object database of tutorial controllers that also names the main tutorial, which
 * TutorialRuntimeManager.Initialize starts when no tutorial is running.
 */
namespace HorseHotel.GameLogic.Tutorial
{
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Database;
    using UnityEngine;

    public sealed class TutorialDatabase : AbstractGenericObjectDatabase<TutorialStateMachineController>
    {
        [SerializeField]
        [VerifyNotNull]
        private TutorialStateMachineController mainTutorial;

        public TutorialStateMachineController MainTutorial { get { return this.mainTutorial; } }
    }
}
