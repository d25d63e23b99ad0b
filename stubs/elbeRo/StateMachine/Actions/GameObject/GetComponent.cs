// Replacement for the maker's framework (elbeRo): the action writing a component of its GameObject into an object parameter (e.g. a horse's agent, for the AI actions that take it).
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Actions.GameObject
{
	[Serializable]
	public class GetComponent : AbstractGameObjectAction
	{
		// Full name of the component type; the first component of that type or a derived one.
		[SerializeField]
		private string type = "";

		[SerializeField]
		private ObjectParameter result = new ObjectParameter();

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			var gameObject = GameObject;
			Type componentType = null;
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				componentType = assembly.GetType(type);
				if (componentType != null)
				{
					break;
				}
			}
			result.Value = gameObject != null && componentType != null ? gameObject.GetComponent(componentType) : null;
		}
	}
}
