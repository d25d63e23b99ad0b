// Replacement for the maker's framework (elbeRo): the action writing a child of its GameObject, found by name or path, into a GameObject parameter (e.g. a button of a window).
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Actions.GameObject
{
	[Serializable]
	public class FindChild : AbstractGameObjectAction
	{
		[SerializeField]
		private string path = "";

		[SerializeField]
		private GameObjectParameter result = new GameObjectParameter();

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			var gameObject = GameObject;
			Transform child = gameObject != null ? gameObject.transform.Find(path) : null;
			result.Value = child != null ? child.gameObject : null;
		}
	}
}
