/*
 * Detects the moment an Animator enters or leaves a named state on a given layer, by comparing the
 * current state with the one seen on the previous check. The animator is looked up on entry, and
 * the previous value is seeded there too, so an animation already playing at entry does not count
 * as an enter.
 */
using UnityEngine;
using elbeRo.StateMachine.Conditions;
using elbeRo.StateMachine.Parameters;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions
{
    [AddComponentMenu("HorseHotel/Wait For Animation")]
    public sealed class WaitForAnimation : AbstractSharedCondition, IStateMachineCondition
    {
        public enum AnimationTransitionState
        {
            AnimationStateEnter,
            AnimationStateExit
        }

        [SerializeField] private IntParameter animatorLayer = 0;
        [SerializeField] private GameObjectParameter gameObject;
        [SerializeField] private StringParameter animationName;
        [SerializeField] private AnimationTransitionState condition;

        private Animator cachedAnimator;
        private bool wasInState;
        public override void OnStateEntered()
        {
            base.OnStateEntered();

            if (gameObject.Value)
            {
                cachedAnimator = gameObject.Value.GetComponent<Animator>();
            }

            wasInState = cachedAnimator?cachedAnimator.GetCurrentAnimatorStateInfo(animatorLayer.Value).IsName(animationName.Value):false;
        }
        public override bool Validate()
        {
            // When no animator is cached, isInState is false on every check, so neither transition
            // is ever reported.
            bool isInState = cachedAnimator?cachedAnimator.GetCurrentAnimatorStateInfo(animatorLayer.Value).IsName(animationName.Value):false;
            bool result = false;
            switch (condition)
            {
                case AnimationTransitionState.AnimationStateEnter:
                    result = !wasInState&&isInState;
                    break;
                case AnimationTransitionState.AnimationStateExit:
                    result = wasInState&&!isInState;
                    break;
            }

            // A result is true for one check only; for Enter, a false then true check gives true,
            // and the following true-then-true check gives false.
            wasInState = isInState;
            return result;
        }
    }
}
