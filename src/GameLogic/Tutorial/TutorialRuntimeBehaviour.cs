/*
 * Scene component that owns one TutorialRuntime: Initialize creates and starts it, Update ticks it
 * each frame, and destruction disposes it.
 */
namespace HorseHotel.GameLogic.Tutorial
{
    using elbeRo.General;
    using UnityEngine;

    [AddComponentMenu("")]
    public sealed class TutorialRuntimeBehaviour : CachedMonoBehaviour
    {
        private TutorialRuntime runtime;
        public TutorialRuntime Runtime { get { return this.runtime; } }

        public TutorialRuntime Initialize(TutorialStateMachineController tutorial, TutorialRecord record)
        {
            runtime = new TutorialRuntime(tutorial, record);
            runtime.Start();
            return runtime;
        }

        private void OnDestroy()
        {
            if (!IsApplicationShuttingDown && runtime != null)
            {
                runtime.Dispose();
            }
        }

        /// <summary>
        /// Unity skips Update on a disabled component, which is how TutorialRuntimeManager pauses a
        /// tutorial it disables.
        /// </summary>
        private void Update()
        {
            if (runtime != null)
            {
                runtime.Update();
            }
        }
    }
}
