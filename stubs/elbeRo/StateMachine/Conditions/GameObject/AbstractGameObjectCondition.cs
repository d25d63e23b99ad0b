// Replacement for the maker's framework (elbeRo): the base of conditions on a GameObject.
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Conditions.GameObject
{
	[Serializable]
	public abstract class AbstractGameObjectCondition : SerializedCondition, IStateMachineCondition
	{
		// The object to test; when empty, the object the GameObjectRuntime runs on.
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
