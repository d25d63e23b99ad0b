/*
 * Hides the tutorial finger on entry. When waitForFinish is set, the action reports finished only
 * after the hide callback runs; otherwise it reports finished immediately.
 */
using HorseHotel.UI.Dialogs;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.GameLogic.World.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Tutorial/Hide Finger")]
    public sealed class HideFinger : AbstractTutorialAction
    {
        [SerializeField] private bool waitForFinish = false;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            IsFinished = !waitForFinish;
            MonoBehaviourSingleton<UITutorialFinger>.Instance.Hide(() =>
            {
                IsFinished = true;
            });
                     
        }
    }
}
