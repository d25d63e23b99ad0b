// Replacement for the maker's framework (elbeRo): the object dragged UI items are parented to while they move.
using elbeRo.Singleton;

namespace elbeRo.UI.UGUI
{
	public sealed class DragDropRoot : MonoBehaviourSingleton<DragDropRoot>
	{
	}
}
