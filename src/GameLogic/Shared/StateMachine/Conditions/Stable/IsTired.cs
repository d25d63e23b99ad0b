/*
 * Checks the horse whose agent sits on this condition's GameObject, comparing the record's IsTired
 * flag with the equals parameter. Without an agent or a record it returns false, even when equals
 * is false.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Conditions;
using elbeRo.StateMachine.Conditions.GameObject;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Stable
{
    [AddComponentMenu("HorseHotel/Horse Is Tired")]
    public sealed class IsTired : AbstractGameObjectCondition
    {
        [SerializeField] private BoolParameter equals;

        public override bool Validate()
        {
            AbstractHorseAgent agent = GameObject.GetComponent<AbstractHorseAgent>();
            if (agent && agent.Record != null)
            {
                HorseRecord record = agent.Record as HorseRecord;
                return equals.Value == record.IsTired;
            }

            return false;
        }
    }
}
