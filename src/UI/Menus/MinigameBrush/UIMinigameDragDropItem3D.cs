using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using HorseHotel.Input;
using HorseHotel.Camera;

using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Input;
using elbeRo.StateMachine;

using HorseHotel.GameLogic.Minigames;
using elbeRo.General;
using elbeRo.Singleton;
using Coroutine = elbeRo.General.Coroutine;

namespace HorseHotel.UI.Menus.MinigameBrush
{
	[AddComponentMenu("UI/Menus/UI: Minigame DragDropItem 3D")]
	public sealed class UIMinigameDragDropItem3D : CachedMonoBehaviour
	{

		[SerializeField]
		private List<ParticleSystem> trailEffects;

		public List<ParticleSystem> TrailEffects
		{
			get { return trailEffects; }
			set { trailEffects = value; }
		}
		
		
		#region Update Position
		private Coroutine updatePositionCoroutine;

		protected override void Awake()
		{
			base.Awake();

			updatePositionCoroutine = Coroutine.Create(this.UpdatePosition());
		}

		private IEnumerator UpdatePosition()
		{
			// Runs every frame until the object is destroyed; it moves only while a touch is down.
			while (this != null)
			{
				// Convert the item position from World coordinates to screen coordinates (we want keep the z value here so that we can convert it correctly back to world coordinates!)
				// Convert Touch coordinates from screen coordinates to world (actually we want to use the x and y coordinates from touch but keep the z value of the object)
				if (InputHelper.TouchCount > 0)
				{
					// Keeps the object's screen depth: only x and y come from the first touch, so
					// the object stays the same distance from the camera.
					Vector3 itemScreenPosition = CameraController.Instance.Camera.WorldToScreenPoint(cachedTransform.position);
					Vector2 touch              = InputHelper.GetTouchLocation(0);
					
					itemScreenPosition.x = touch.x;
					itemScreenPosition.y = touch.y;
					Vector3 worldSpacePosition = CameraController.Instance.Camera.ScreenToWorldPoint(itemScreenPosition);

					cachedTransform.position = worldSpacePosition;
				}
				
				yield return null;
			}
		}
		
		private void OnDestroy()
		{
			// The coroutine is stopped when this object is destroyed.
			if (updatePositionCoroutine)
			{
				updatePositionCoroutine.KillCoroutine();
				updatePositionCoroutine = null;
			}
		}
		#endregion
	}
}
