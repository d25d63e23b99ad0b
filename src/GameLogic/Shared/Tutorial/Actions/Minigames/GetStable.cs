/*
 * On entry, writes the StableController singleton's GameObject into a GameObject parameter so
 * later tutorial states can use the stable as a target.
 */
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.Tutorial.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Shared/Tutorials/Get Stable")]
    public sealed class GetStable : AbstractTutorialAction
    {
        [SerializeField] private GameObjectParameter stable;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            stable.Value = StableController.Instance.cachedGameObject;
        }
    }
}
