// Replacement for the maker's framework (elbeRo): a named node of a state machine graph.
using System;
using UnityEngine;
using elbeRo.StateMachine;

namespace elbeRo.Graphs
{
	[Serializable]
	public abstract class SerializedNode
	{
		[SerializeField]
		protected string name = "";

		[NonSerialized]
		private SerializedStateMachine parent;

		public string Name { get { return name; } }

		// The graph holding this node; null for a root graph.
		public SerializedStateMachine Parent { get { return parent; } internal set { parent = value; } }

		// "Sub/State" path from the root graph (the root graph itself is not part of it).
		public string UniqueName
		{
			get { return parent != null && parent.Parent != null ? parent.UniqueName + "/" + name : name; }
		}

		public int UniqueHash { get { return StateMachineUtils.Hash(UniqueName); } }

		public override string ToString()
		{
			return UniqueName;
		}
	}
}
