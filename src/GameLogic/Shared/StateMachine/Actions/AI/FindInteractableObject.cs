/*
 * On state entry, gathers the interactables of each unlocked parcel of the local player whose
 * controller is not in use. It stores one of them, picked at random, in result, or null when none
 * is free. The pick is uniform over free interactables, not over parcels.
 */
using System;
using System.Collections.Generic;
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
using HorseHotel.GameLogic.Player;
using HorseHotel.Database;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Find Interactable Object")]
    public class FindInteractableObject : SerializedAction, IStateMachineAction
    {
        [SerializeField]
        GameObjectParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            List<InteractableObject> interactables = new List<InteractableObject>();
            List<ParcelRecord> parcels = LocalPlayer.Instance.Record.Parcels.FindAll(p => p.IsUnlocked);
            for(int i = 0; i < parcels.Count; ++i)
            {
                Parcel parcel = parcels[i].Parcel;

                for(int j = 0; j < parcel.Interactables.Length; ++j)
                {
                    if(!parcel.Interactables[j].Controller.InUse)
                    {
                        interactables.Add(parcel.Interactables[j]);
                    }
                }
            }

            if(interactables.Count > 0)
            {
                // Random.Range with int arguments excludes the maximum, so with 3 free
                // interactables the index is 0, 1 or 2.
                result.Value = interactables[UnityEngine.Random.Range(0, interactables.Count)].cachedGameObject;
            }
            else
            {
                result.Value = null;
            }
        }
    }
}
