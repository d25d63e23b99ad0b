/*
 * On entry, stops the tutorial through TutorialRuntimeManager; the explicit cast selects the
 * overload that takes a TutorialRuntime and passes null for it.
 */
using HorseHotel.GameLogic.Tutorial;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using UnityEngine;

namespace HorseHotel.GameLogic.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Tutorial/Exit Tutorial")]
    public sealed class ExitTutorial : AbstractTutorialAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            TutorialRuntimeManager.StopTutorial((TutorialRuntime) null);
        }
    }
}
