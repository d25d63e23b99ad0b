/*
 * On state entry, shows the shared tutorial dialog with the configured sprite and localized
 * message; this action does not set IsFinished or wait for the dialog.
 */
using HorseHotel.UI.Dialogs;
using elbeRo.Attributes;
using elbeRo.Singleton;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    [AddComponentMenu("HorseHotel/Shared/UI/Show Tutorial Dialog")]
    public sealed class ShowTutorialDialog : AbstractSharedAction
    {
        [SerializeField][LocalizedString] private string message;
        [SerializeField] [Preview(typeof(Sprite))] private Sprite image;
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            MonoBehaviourSingleton<UITutorialDialog>.Instance
                .Show(image,message);
        }
    }
}
