/*
 * Shows the day cycle dialog on entry. When waitForFinish is set, the action stays unfinished
 * until the dialog's callback runs. If onFinishHide is also set, it waits as well until the Hide
 * callback completes.
 */
using HorseHotel.GameLogic.World.Tutorial.Actions;
using HorseHotel.UI.Dialogs;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.GameLogic.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Tutorial/Show Day Cycle Dialog")]
    public sealed class ShowDayCycleDialog : AbstractTutorialAction
    {
        [SerializeField] private bool waitForFinish = false;
        [SerializeField] private bool onFinishHide = true;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // With waitForFinish false, the action is finished at once, and the later callbacks
            // only set it to true again.
            IsFinished = !waitForFinish;
            MonoBehaviourSingleton<UIDayCycleDialog>.Instance.Show(() =>
            {
                if (onFinishHide)
                {
                    MonoBehaviourSingleton<UIDayCycleDialog>.Instance.Hide(() =>
                    {
                        IsFinished = true;
                    });
                }
                else
                    IsFinished = true;
                
            });
        }
    }
}
