/*
 * Becomes true once the GameObject in the parameter receives a UI pointer click while the state is
 * active. It subscribes through the UGUIEventListener fetched for that object on entry and
 * unsubscribes on exit.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.UI
{
    [AddComponentMenu("HorseHotel/Shared/UI/Is Clicked")]
    public sealed class IsClicked : AbstractSharedCondition
    {
        [SerializeField] private GameObjectParameter gameObject;
        private bool isValid;

        public override void OnStateEntered()
        {
            base.OnStateEntered();
            // Cleared on each entry, so a click from an earlier visit does not satisfy the
            // condition again.
            isValid = false;
            UGUIEventListener.Get(gameObject).onPointerClick += HandlePointerClickEvent;
        }
        
        public override void OnStateExit()
        {
            UGUIEventListener.Get(gameObject).onPointerClick -= HandlePointerClickEvent;
            base.OnStateExit();
        }

        public override bool Validate()
        {
            return isValid;
        }
        
        private void HandlePointerClickEvent(GameObject button)
        {
            isValid = true;
        }
    }
}
