/*
 * On state entry, sets the in-use flag of the InteractableObject on the given object or its
 * children. FindInteractableObject skips interactables whose flag is set, so true hides this one
 * from later searches and false returns it. Nothing happens if the object or component is missing.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.World.Paddock;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;
using elbeRo.Attributes;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Set Interactable InUse")]
    public class SetInteractableInUse : SerializedAction, IStateMachineAction
    {
        [SerializeField]
        GameObjectParameter interactable;

        [SerializeField]
        BoolParameter inUse;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(interactable.Value != null)
            {
                InteractableObject interactableObject = interactable.Value.GetComponentInChildren<InteractableObject>();
                if(interactableObject)
                {
                    interactableObject.Controller.InUse = inUse.Value;
                }
            }
        }
    }
}
