/*
 * Runs endless wobble (punch scale) and shake (punch shake) effects on a transform by looping Go
 * tweens inside a coroutine. WobbleLoop and ShakeLoop start the coroutine. It first stops any
 * tracked loop of the same kind on that transform, then starts one tween after a delay, waits for
 * it to complete and repeats. The current tween is kept in a static per-transform dictionary. The
 * Stop methods use it to rewind and destroy that tween, and they are also called when the
 * coroutine completes or is killed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using elbeRo.General;
using UnityEngine;

using Object = UnityEngine.Object;
using Coroutine = elbeRo.General.Coroutine;

namespace HorseHotel.Extensions
{
    public static class TransformExtension
    {
        /// <summary>
        /// Shared by all callers; an entry exists only while a loop's tween is tracked, and the
        /// matching Stop method removes it.
        /// </summary>
        private static Dictionary<Transform, GoTween> activeWobbleTweens = new Dictionary<Transform, GoTween>();
        private static Dictionary<Transform, GoTween> activeShakeTweens = new Dictionary<Transform, GoTween>();

        /// <summary>
        /// Used whenever no frequency range is passed; it feeds each cycle's random delay.
        /// </summary>
        private static readonly MinMaxFloat defaultFrequency = new MinMaxFloat(2f, 5f);

        public static Coroutine WobbleLoop(this Transform transform, Vector3 strength, float time = 2f, MinMaxFloat? randomFreqency = null)
        {
            var coroutine = Coroutine.Create(WobbleLoopInternal(transform, strength, time, randomFreqency.HasValue ? randomFreqency.Value : defaultFrequency));

            // Whether the coroutine ends or is killed, the tracked tween is rewound and destroyed.
            coroutine.OnJobComplete += (bool wasKilled) => StopWobbleLoop(transform);

            return coroutine;
        }

        public static Coroutine ShakeLoop(this Transform transform, Vector3 strength, float time = 2f, GoShakeType shakeType = GoShakeType.Eulers, MinMaxFloat? randomFreqency = null)
        {
            var coroutine = Coroutine.Create(ShakeLoopInternal(transform, strength, time, shakeType, randomFreqency.HasValue ? randomFreqency.Value : defaultFrequency));

            coroutine.OnJobComplete += (bool wasKilled) => StopShakeLoop(transform);

            return coroutine;
        }

        public static void StopWobbleLoop(this Transform transform)
        {
            GoTween activeTween = null;

            if (activeWobbleTweens.TryGetValue(transform, out activeTween))
            {
                // Rewinding to 0 before destroying puts the transform back at the tween's start
                // values.
                activeTween.goTo(0f);
                activeTween.destroy();

                activeWobbleTweens.Remove(transform);
            }
        }

        public static void StopShakeLoop(this Transform transform)
        {
            GoTween activeTween = null;

            if (activeShakeTweens.TryGetValue(transform, out activeTween))
            {
                activeTween.goTo(0f);
                activeTween.destroy();

                activeShakeTweens.Remove(transform);
            }
        }

        private static IEnumerator WobbleLoopInternal(Transform transform, Vector3 strength, float time, MinMaxFloat randomFreqency)
        {
            // Clears an earlier loop's tween on this transform, so only one tween per kind is
            // tracked for each transform.
            StopWobbleLoop(transform);

            bool tweening = false;

            while (true)
            {
                // Waits frame by frame until the previous tween's onComplete clears the flag, so
                // each cycle lasts its random delay plus time, e.g. a 3 s delay and time 2 give 5
                // s.
                while (tweening)
                {
                    yield return null;
                }

                tweening = true;

                // scale(strength, true) makes the punch relative to the current scale.
                activeWobbleTweens[transform] = Go.to(transform, time, new GoTweenConfig().setDelay(randomFreqency.RandomRange()).setEaseType(GoEaseType.Punch).scale(strength, true).onComplete((t) =>
                {
                    tweening = false;
                }));
            }
        }

        private static IEnumerator ShakeLoopInternal(Transform transform, Vector3 strength, float time, GoShakeType shakeType, MinMaxFloat randomFreqency)
        {
            StopShakeLoop(transform);

            bool tweening = false;

            while (true)
            {
                while (tweening)
                {
                    yield return null;
                }

                tweening = true;

                activeShakeTweens[transform] = Go.to(transform, time, new GoTweenConfig().setDelay(randomFreqency.RandomRange()).setEaseType(GoEaseType.Punch).shake(strength, shakeType).onComplete((t) =>
                {
                    // Unlike the wobble, each shake rewinds itself on completion before the next
                    // cycle starts.
                    t.goTo(0f);
                    tweening = false;
                }));
            }
        }
    }
}
