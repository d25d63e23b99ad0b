/*
 * On state entry, opens the shared progress dialog with a sprite and a fill ratio the dialog can
 * poll, and connects the dialog's back button to a trigger parameter.
 */
using System;
using HorseHotel.UI.Dialogs;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    [AddComponentMenu("HorseHotel/Shared/UI/Show Progress Dialog")]
    public sealed class ShowProgressDialog : AbstractSharedAction
    {
        [SerializeField] private ObjectParameter image;
        [SerializeField] private bool hideMenu;
        [SerializeField][Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] 
        private FloatParameter progress;
        [SerializeField][Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] 
        private FloatParameter target;
        [SerializeField] private TriggerParameter backButtonTrigger;
        [SerializeField] private bool enableBackButton = true;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Progress is passed as a lambda, so progress/target is read from both referenced
            // parameters each time the dialog asks; with progress 3 and target 4 it yields 0.75.
            MonoBehaviourSingleton<UIProgressDialog>.Instance
                .Show(image.Value as Sprite, () => progress.Value / target.Value, hideMenu,enableBackButton, () =>
                {
                    // The flag is checked again inside the callback, so the trigger fires only
                    // when the back button was enabled for this action.
                    if (enableBackButton)
                        backButtonTrigger.Value = true;
                });
        }
    }
}
