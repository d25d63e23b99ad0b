/*
 * Marker state; setting it makes the minigame runtime raise its finished event.
 */
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.States
{
	public sealed class FinishState : AbstractMinigameState
	{
	}
}
