// Stand-in for the Unity engine: GraphicRaycaster, which lets a canvas's graphics take (and block) the pointer.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		public override Camera eventCamera
		{
			get
			{
				Canvas canvas = GetComponent<Canvas>();
				return canvas != null ? canvas.EventCamera : null;
			}
		}
	}
}
