/*
 * On state enter, writes the running minigame's target object, unchanged and whatever its type, to
 * result.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the target of the current running minigame.
	/// </summary>   
	[AddComponentMenu("HorseHotel/Minigame/Get Target")]
    public sealed class GetTarget : AbstractAction
    {
        #region Inspector
        [SerializeField]
        private InstanceParameter result;
        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            result.Value = Runtime.Target;
        }
    }
}
