/*
 * Distinct state machine type that tutorial controllers and states cast their graphs to.
 */
namespace HorseHotel.GameLogic.Tutorial
{
    using elbeRo.StateMachine;
    using UnityEngine;

    public class TutorialStateMachine : SerializedStateMachine
    {
    }
}
