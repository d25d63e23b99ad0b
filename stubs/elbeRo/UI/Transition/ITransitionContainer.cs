// Replacement for the maker's framework (elbeRo): a child of a window whose transitions run with the window's.
namespace elbeRo.UI.Transition
{
	public interface ITransitionContainer
	{
		AbstractTransition[] Transitions { get; }
	}
}
