/*
 * Base for actions with a settable IsFinished flag that starts true; a subclass sets it false to
 * keep its state waiting.
 */
using elbeRo.StateMachine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    public abstract class AbstractBlockingAction : SerializedAction, IBlockingAction
    {
        bool isFinished = true;

        public virtual bool IsFinished
        {
            get { return this.isFinished; }
            set { this.isFinished = value; }
        }
    }
}
