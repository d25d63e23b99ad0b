/*
 * On state enter, reads the brush-minigame colliders from the target HorseController. It writes
 * them to four parameters by fixed position: 0 body, 1 mane, 2 face, 3 tail. A target that is not
 * a horse leaves all four outputs unchanged.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the four capsule colliders for the horse minigame.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Horse Brush Colliders")]
    public sealed class GetHorseBrushColliders : AbstractAction
    {
        [SerializeField]
        private ObjectParameter outBody;

        [SerializeField]
        private ObjectParameter outMane;

        [SerializeField]
        private ObjectParameter outFace;

        [SerializeField]
        private ObjectParameter outTail;

        [SerializeField]
        private InstanceParameter horse;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            MinigameRuntime runtime = Runtime;
            if (runtime.Target != null && runtime.Target is HorseController)
            {
                var horseController = runtime.Target as HorseController;
                // The array needs at least four entries, and each must be a CapsuleCollider, or
                // the explicit cast throws.
                outBody.Value = (CapsuleCollider)horseController.BrushMinigameColliders[0];
                outMane.Value = (CapsuleCollider)horseController.BrushMinigameColliders[1];
                outFace.Value = (CapsuleCollider)horseController.BrushMinigameColliders[2];
                outTail.Value = (CapsuleCollider)horseController.BrushMinigameColliders[3];
            }
        }
    }
}
