// Replacement for the maker's framework (elbeRo): actions opening menus by name.
using System;
using UnityEngine;
using elbeRo.UI.Window;

namespace elbeRo.StateMachine.Actions.UI
{
	[Serializable]
	public abstract class AbstractMenuAction : SerializedAction, IStateMachineAction
	{
		// The menu's GameObject name under the MenuManager.
		[SerializeField]
		protected string menuName = "";
	}

	[Serializable]
	public class ActivateMenu : AbstractMenuAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			MenuManager.Instance.ActivateMenu(menuName);
		}
	}
}
