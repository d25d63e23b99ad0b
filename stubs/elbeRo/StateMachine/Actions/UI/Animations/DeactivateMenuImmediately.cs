// Replacement for the maker's framework (elbeRo): closing a menu without its transition animation.
using System;
using elbeRo.StateMachine.Actions.UI;
using elbeRo.UI.Window;

namespace elbeRo.StateMachine.Actions.UI.Animations
{
	[Serializable]
	public class DeactivateMenuImmediately : AbstractMenuAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			MenuManager.Instance.DeactivateMenuImmediately(menuName);
		}
	}
}
