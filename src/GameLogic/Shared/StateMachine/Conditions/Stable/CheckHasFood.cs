/*
 * Tutorial condition that compares the local player's HasFood flag with the equals parameter. It
 * only answers while a StableController instance exists. With no stable or no equals parameter, it
 * returns false whatever the player's state.
 */
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Tutorial.Conditions;
using HorseHotel.GameLogic.World.Buildings.Stable;
using elbeRo.GameObjectStateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Stable
{
    [AddComponentMenu("HorseHotel/Check Has Food")]
    public sealed class CheckHasFood : AbstractCondition, ITutorialStateMachineCondition
    {
        [SerializeField] private BoolParameter equals;
        
        public override bool Validate()
        {
            StableController stableController = StableController.Instance;

            if (stableController && equals != null)
            {
                return LocalPlayer.Instance.HasFood == equals.Value;
            }

            return false;
        }       
    }
}
