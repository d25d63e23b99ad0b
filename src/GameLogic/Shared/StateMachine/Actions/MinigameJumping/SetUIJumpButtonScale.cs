/*
 * Passes the distance to the next obstacle to the jumping minigame UI, which sets the jump
 * button's scale from it. This happens on entry and, with everyFrame, on each update.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigameJumping;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.MinigameJumping
{
    [AddComponentMenu("HorseHotel/GameLogic/World/Buildings/Set UIJumpButton Scale")]
    public sealed class SetUIJumpButtonScale : AbstractSharedAction
    {
        [SerializeField]
        private FloatParameter distanceToNextObstacle;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            SetJumpButtonScale();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame)
            {
                SetJumpButtonScale();
            }
        }

        private void SetJumpButtonScale()
        {
            // Example: a distance of 3.5 is passed as it is, while 0 or any negative value is
            // replaced by the UI's MaxRectScale, so the button then receives that value.
            var resultDistanceRelative = distanceToNextObstacle.Value > 0 ? distanceToNextObstacle.Value : UIMinigameJumping.Instance.MaxRectScale;

            UIMinigameJumping.Instance.SetJumpButtonScale(resultDistanceRelative);
        }
    }
}
