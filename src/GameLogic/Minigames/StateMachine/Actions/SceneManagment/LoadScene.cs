/*
 * Loads a scene by name through SceneUtility and, when waitForFinish is set, keeps the state
 * unfinished until the load callback fires. The serialized LoadSceneMode is reduced to a bool that
 * is true only for Additive.
 */
using elbeRo.StateMachine.Parameters;
using elbeRo.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.SceneManagment
{

    [AddComponentMenu("HorseHotel/Scene Management/Load Scene")]
    public class LoadScene : AbstractAction
    {
        // -------------------------------------------
        // Serialized Parameters
        // -------------------------------------------
        [SerializeField]
        private StringParameter sceneName;

        [SerializeField]
        private LoadSceneMode mode;

        [SerializeField]
        private bool waitForFinish = true;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // With waitForFinish off the state counts as finished at once, and the callback later
            // sets the same value again.
            IsFinished = !waitForFinish;
            SceneUtility.LoadScene(
                sceneName.Value,
                name => IsFinished = true,
                1,
                mode == LoadSceneMode.Additive
            );
        }   
    }

}
