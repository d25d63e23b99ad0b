// Replacement for the maker's framework (elbeRo): a state machine graph (nodes: states and sub-state-machines).
using System;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.Graphs;

namespace elbeRo.StateMachine
{
	[Serializable]
	public class SerializedStateMachine : SerializedNode
	{
		[SerializeField]
		protected List<SerializedNode> nodes = new List<SerializedNode>();

		// Name of the state (or sub-state-machine) entered first; empty means the first node.
		[SerializeField]
		protected string entryState = "";

		[NonSerialized]
		private IStateMachineController controller;

		public IStateMachineController Controller
		{
			get { return Parent != null ? Parent.Controller : controller; }
		}

		public SerializedStateMachine ParentStateMachine { get { return Parent; } }

		public SerializedStateMachine Root { get { return Parent != null ? Parent.Root : this; } }

		public IState EntryState
		{
			get
			{
				LinkNodes();
				SerializedNode node = null;
				if (!string.IsNullOrEmpty(entryState))
				{
					node = nodes.Find(n => n != null && n.Name == entryState);
					if (node == null)
					{
						Debug.LogError("Entry state not found: " + entryState);
					}
				}
				else if (nodes.Count > 0)
				{
					node = nodes[0];
				}
				return ResolveState(node);
			}
		}

		// A sub-state-machine stands for its entry state.
		internal static IState ResolveState(SerializedNode node)
		{
			var stateMachine = node as SerializedStateMachine;
			return stateMachine != null ? stateMachine.EntryState : node as IState;
		}

		// By name, or by unique name ("Sub/State"); the first match, depth first.
		public SerializedState FindStateByName(string name)
		{
			LinkNodes();
			for (int i = 0; i < nodes.Count; i++)
			{
				var state = nodes[i] as SerializedState;
				if (state != null && (state.Name == name || state.UniqueName == name))
				{
					return state;
				}
			}
			for (int i = 0; i < nodes.Count; i++)
			{
				var stateMachine = nodes[i] as SerializedStateMachine;
				var state = stateMachine != null ? stateMachine.FindStateByName(name) : null;
				if (state != null)
				{
					return state;
				}
			}
			return null;
		}

		public SerializedNode FindNode(int uniqueHash)
		{
			LinkNodes();
			for (int i = 0; i < nodes.Count; i++)
			{
				var node = nodes[i];
				if (node == null)
				{
					continue;
				}
				if (node.UniqueHash == uniqueHash)
				{
					return node;
				}
				var stateMachine = node as SerializedStateMachine;
				var found = stateMachine != null ? stateMachine.FindNode(uniqueHash) : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		// Finds a node by name among this graph's nodes, then by unique name or name from the root.
		internal IState FindDestination(string name)
		{
			var node = nodes.Find(n => n != null && n.Name == name);
			if (node != null)
			{
				return ResolveState(node);
			}
			return Root.FindStateByName(name);
		}

		internal void LinkNodes()
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				if (nodes[i] != null && nodes[i].Parent != this)
				{
					nodes[i].Parent = this;
				}
				var stateMachine = nodes[i] as SerializedStateMachine;
				if (stateMachine != null)
				{
					stateMachine.LinkNodes();
				}
			}
		}

		// Sets every back-reference of a runtime copy and binds parameter fields to the controller.
		internal void Link(StateMachineController owner)
		{
			controller = owner;
			LinkNodes();
			for (int i = 0; i < nodes.Count; i++)
			{
				var state = nodes[i] as SerializedState;
				if (state != null)
				{
					state.Link(owner);
				}
				var stateMachine = nodes[i] as SerializedStateMachine;
				if (stateMachine != null)
				{
					stateMachine.Link(owner);
				}
			}
		}
	}
}
