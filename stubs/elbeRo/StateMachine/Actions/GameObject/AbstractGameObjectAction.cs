// Replacement for the maker's framework (elbeRo): the base of actions working on a GameObject.
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Actions.GameObject
{
	[Serializable]
	public abstract class AbstractGameObjectAction : SerializedAction, IStateMachineAction
	{
		// The object to work on; when empty, the object the GameObjectRuntime runs on.
		[SerializeField]
		protected GameObjectParameter target = new GameObjectParameter();

		public UnityEngine.GameObject GameObject
		{
			get
			{
				var value = target != null ? target.Value : null;
				if (value != null)
				{
					return value;
				}
				var runtime = Runtime;
				return runtime != null ? runtime.GameObject : null;
			}
		}
	}
}
