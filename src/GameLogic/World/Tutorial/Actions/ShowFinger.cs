/*
 * Points the tutorial finger at a target on entry. When waitForFinish is set, the action stays
 * unfinished until the finger reports its activation completed. The handler is attached on entry
 * and detached on exit, so only the active state reacts.
 */
using elbeRo.UI.Window;
using UnityEngine;
using elbeRo.Singleton;
using UnityEngine.Events;
using elbeRo.StateMachine.Parameters;
using HorseHotel.UI.Dialogs;

namespace HorseHotel.GameLogic.World.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Tutorial/Show Finger")]
    public sealed class ShowFinger : AbstractTutorialAction
    {
        [SerializeField] private GameObjectParameter target;
        [SerializeField] private bool waitForFinish = false; 
        [SerializeField] private float angle = 34f;
        [SerializeField] private float time = -1f;
         
        public override void OnStateEnter()
        {
            base.OnStateEnter();
           IsFinished = !waitForFinish;
           // Removing the handler before adding it keeps a single subscription when the state is
           // re-entered without an exit in between, so the handler never runs twice.
           MonoBehaviourSingleton<UITutorialFinger>.Instance.OnActivationCompleted -= HandleActivationCompletedEvent;
           MonoBehaviourSingleton<UITutorialFinger>.Instance.OnActivationCompleted += HandleActivationCompletedEvent;
           MonoBehaviourSingleton<UITutorialFinger>.Instance.Show(target, angle,time);
        }
        
        public override void OnStateExit()
        {
            base.OnStateExit();
            MonoBehaviourSingleton<UITutorialFinger>.Instance.OnActivationCompleted -= HandleActivationCompletedEvent;
        }

        private void HandleActivationCompletedEvent(IWindow window)
        {
            IsFinished = true;
        }
    }
}
