/*
 * Base for minigame states: it exposes the parent as a MinigameStateMachine and allows general,
 * minigame and shared actions in these states.
 */
using System;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.Shared.StateMachine.Actions;
using elbeRo.StateMachine;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.States
{
	public abstract class AbstractMinigameState : SerializedState
	{
		/// <summary>
		/// Gets the parent
		/// </summary>
		public MinigameStateMachine StateMachine
		{
			get
			{
				return Parent as MinigameStateMachine;
			}
		}
		
		public override Type[] ActionTypes
		{
			get
			{
				return new [] { typeof(IStateMachineAction), typeof(IMinigameStateMachineAction), typeof(ISharedAction) };
			}
		}
	}
}
