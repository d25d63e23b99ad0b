/*
 * Minigame state graph that exposes typed views of its nodes: the plain minigame states, the first
 * start, finish and cancel state, and its controller as settings and runtime holder.
 */
using System.Linq;
using HorseHotel.GameLogic.Minigames.StateMachine.States;
using elbeRo.Graphs;
using elbeRo.StateMachine;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine
{
	public sealed class MinigameStateMachine : SerializedStateMachine
	{
		/// <summary>
		/// Only the MinigameState nodes; start, finish and cancel states are left out.
		/// </summary>
		public States.MinigameState[] States
		{
			get
			{
				// Builds a new array on each access, so callers in loops should keep the result.
				return this.nodes.OfType<States.MinigameState>().ToArray();
			}
		}

		public StartState StartState
		{
			get
			{
				return this.FindFirstState<StartState>();
			}
		}

		public FinishState FinishState
		{
			get
			{
				return this.FindFirstState<FinishState>();
			}
		}

		public CancelState CancelState
		{
			get
			{
				return this.FindFirstState<CancelState>();
			}
		}

		public MinigameSettings MinigameSettings
		{
			get
			{
				return this.Controller as MinigameSettings;
			}
		}

		public MinigameRuntime Runtime
		{
			get
			{
				return (this.Controller as StateMachineController).Runtime as MinigameRuntime;
			}
		}

		/// <summary>
		/// Scans nodes in order and returns the first of type T, or null when none exists; with two
		/// finish states, the earlier one is used.
		/// </summary>
		private T FindFirstState<T>() where T : SerializedNode
		{
			var count = this.nodes.Count;
			for (int i = 0; i < count; i++)
			{
				if (this.nodes[i] is T)
				{
					return this.nodes[i] as T;
				}
			}
			return null;
		}
	}
}
