/*
 * Marker state; setting it makes the minigame runtime raise its canceled event.
 */
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.States
{
	public sealed class CancelState : AbstractMinigameState
	{
	}
}
