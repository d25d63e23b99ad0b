/*
 * Ordinary minigame state; the state machine's States list returns only nodes of this type.
 */
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.States
{
	public sealed class MinigameState : AbstractMinigameState
	{
	}
}
