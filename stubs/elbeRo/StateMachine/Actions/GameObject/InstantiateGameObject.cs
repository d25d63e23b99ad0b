// Replacement for the maker's framework (elbeRo): actions that create a copy of a prefab in the world and destroy it again (e.g. the brush minigame's 3D brush).
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Actions.GameObject
{
	[Serializable]
	public class InstantiateGameObject : SerializedAction, IStateMachineAction
	{
		[SerializeField]
		private GameObjectParameter prefab = new GameObjectParameter();
		[SerializeField]
		private Vector3Parameter position = new Vector3Parameter();
		[SerializeField]
		private QuaternionParameter rotation = new QuaternionParameter();
		[SerializeField]
		private GameObjectParameter result = new GameObjectParameter();

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			result.Value = UnityEngine.Object.Instantiate(prefab.Value, position.Value, rotation.Value);
		}
	}

	// Destroys the object in the target parameter; an empty parameter destroys nothing.
	[Serializable]
	public class DestroyGameObject : AbstractGameObjectAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			if (target.Value != null)
			{
				UnityEngine.Object.Destroy(target.Value);
			}
		}
	}
}
