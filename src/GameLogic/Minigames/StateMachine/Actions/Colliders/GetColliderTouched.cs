/*
 * Reports whether the pointer or touch position is over one collider, and writes the answer to a
 * bool parameter. On state entry the collider is read from an instance parameter and cached. A ray
 * from the main camera through the input screen position is then cast against that collider alone.
 * With everyFrame set, the check repeats on each state update using the cached collider, so a
 * later change to the parameter is not picked up.
 */
using elbeRo.StateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using elbeRo.Input;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Colliders
{
    [AddComponentMenu("HorseHotel/Horses/Get Collider Touched")]
    public sealed class GetColliderTouched : AbstractAction
    {
        [SerializeField]
        private InstanceParameter givenCollider;
        [SerializeField]
        private BoolParameter result;

        [SerializeField]
        private bool everyFrame = true;

        private Collider cachedCollider;


        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // The 'as' cast yields null when the parameter holds something other than a Collider.
            cachedCollider = givenCollider.Value as Collider;

            CheckColliderTouched(cachedCollider);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(everyFrame)
            {
                CheckColliderTouched(cachedCollider);
            }
        }

        private void CheckColliderTouched(Collider collider)
        {
            // Turns the screen-space input position into a world ray through the main camera.
            Ray ray = UnityEngine.Camera.main.ScreenPointToRay(InputHelper.GetInputScreenPosition());
            result.Value = RaycastTarget(ray, collider);
        }

        private bool RaycastTarget(Ray ray, Collider collider)
        {
            float currentDist = float.PositiveInfinity;

            RaycastHit hit;
            // Collider.Raycast tests only this collider, so other objects in front of it do not
            // block the hit.
            collider.Raycast(ray, out hit, float.PositiveInfinity);

            // The returned bool is discarded, so the hit's collider is compared with the target
            // instead, and a miss falls through to false.
            if (hit.collider == collider)
            {
                if (hit.distance < currentDist)
                {
                    currentDist = hit.distance;

                    return true;
                }
            }
            return false;
        }
    }
}
