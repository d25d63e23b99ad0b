/*
 * State type for tutorial state machines. It may hold generic, tutorial-specific or shared
 * actions, and its Saved flag decides whether TutorialRecord stores it as progress.
 */
namespace HorseHotel.GameLogic.Tutorial
{
	using HorseHotel.GameLogic.Shared.StateMachine.Actions;
	using HorseHotel.GameLogic.World.Tutorial.Actions;
	using elbeRo.Database;
	using elbeRo.StateMachine;
	using elbeRo.StateMachine.Actions;
	using System;
	using UnityEngine;

	public class TutorialState : SerializedState
	{
		[SerializeField]
		private bool saved;
		public bool Saved { get { return this.saved; } }

		/// <summary>
		/// Null when the parent graph isn't a TutorialStateMachine.
		/// </summary>
		public TutorialStateMachine StateMachine { get { return this.Parent as TutorialStateMachine; } }

		public override Type[] ActionTypes
		{
			get
			{
				return new Type[] { typeof(IStateMachineAction), 	
									typeof(ITutorialStateMachineAction), 
									typeof(ISharedAction) };
			}
		}
	}
}
