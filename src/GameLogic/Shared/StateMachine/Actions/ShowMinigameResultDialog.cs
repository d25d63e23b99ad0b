/*
 * On state entry, opens the shared minigame result dialog for one horse with the configured
 * attribute flags, the delta from an int parameter and the duration converted to int.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.UI.Dialogs;
using elbeRo.Attributes;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Items;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    [AddComponentMenu("HorseHotel/Shared/UI/Show Minigame Result Dialog")]
    public sealed class ShowMinigameResultDialog : AbstractSharedAction
    {
        [SerializeField] private InstanceParameter horse;
        [SerializeField][EnumFlagMask] private HorseAttributeType type;
        [SerializeField] private IntParameter delta;
        [SerializeField] private FloatParameter duration;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // The horse parameter is cast with as, so a value that is not a HorseRecord reaches
            // the dialog as null.
            MonoBehaviourSingleton<UIMinigameResultDialog>.Instance
                .Show(horse.Value as HorseRecord,type,delta.Value,(int)duration);
        }
    }
}
