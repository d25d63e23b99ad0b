/*
 * Drags a 3D object along with the pointer while keeping its depth. It projects its position to
 * the screen, swaps in the pointer's x and y, then projects back through the CameraController
 * camera, so the object moves at a fixed distance from the camera.
 */
using HorseHotel.Camera;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.Input
{

	public abstract class DragDropItem3D : AbstractDragDropItem
	{

		public override void OnDrag(PointerEventData data)
		{

			base.OnDrag(data);
			if (this.isDraggable && this.isDragging == true)
			{

				Vector3 screenP = CameraController.Instance.Camera.WorldToScreenPoint(this.cachedTransform.position);
				// Only x and y are replaced; z keeps the object's camera depth from the first
				// projection.
				screenP.x = (data.position.x);
				screenP.y = (data.position.y);
				Vector3 worldP = CameraController.Instance.Camera.ScreenToWorldPoint(screenP);
				this.cachedTransform.position = worldP;

				this.FireOnDragging(this, data);

				this.OnDragInternal(data);

			}

		}
	}

}
