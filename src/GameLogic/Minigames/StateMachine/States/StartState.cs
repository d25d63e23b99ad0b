/*
 * Marker state; setting it makes the minigame runtime raise its started event.
 */
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.States
{
	public sealed class StartState : AbstractMinigameState
	{
	}
}
