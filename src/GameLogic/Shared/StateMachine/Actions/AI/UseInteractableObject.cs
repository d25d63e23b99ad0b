/*
 * On state entry, takes the animation trigger named in the settings of the InteractableObject on
 * the given object or its children, and fires it on this object's Animator. Nothing is fired if
 * the object or component is missing.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;
using elbeRo.Attributes;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.World.Paddock;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Use Interactable Object")]
    public class UseInteractableObject : AbstractGameObjectAction
    {
        [SerializeField]
        GameObjectParameter interactable;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(interactable.Value != null)
            {
                InteractableObject interactableObject = interactable.Value.GetComponentInChildren<InteractableObject>();

                if(interactableObject)
                {
                    // GetComponentInChildren also searches this object itself; an Animator must be
                    // found, since the result is used unchecked.
                    Animator animator = GameObject.GetComponentInChildren<Animator>();
                    animator.SetTrigger(interactableObject.Settings.AnimationTrigger);
                }
            }
        }
    }
}
