namespace HorseHotel.Camera
{
	using System;
	using HorseHotel.GameLogic.Player;
	using elbeRo.Singleton;
	using UnityEngine;

	/// <summary>
	/// Sits on the main camera and moves it: tweens to a pose, focus on an object, store and restore
	/// a pose. The pose the camera has when the game starts is its InitialState.
	/// </summary>
	[AddComponentMenu("HorseHotel/Camera/Camera Controller")]
	[RequireComponent(typeof(UnityEngine.Camera))]
	public sealed class CameraController : MonoBehaviourSingleton<CameraController>
	{
		#region Serialized Fields

		[SerializeField]
		private float focusTime = 1f;

		[SerializeField]
		private GoEaseType focusEaseType = GoEaseType.QuadInOut;

		/// <summary>
		/// The area the camera position is kept in while ClampCameraBounds is set. An empty bounds
		/// clamps nothing.
		/// </summary>
		[SerializeField]
		private Bounds cameraBounds;

		#endregion

		#region Fields

		private UnityEngine.Camera cameraComponent;
		private CameraState initialState;
		private bool hasInitialState;
		private CameraStateFlag flag = CameraStateFlag.everything;
		private GoTween moveTween;

		#endregion

		#region Properties

		public UnityEngine.Camera Camera
		{
			get
			{
				if (!this.cameraComponent)
				{
					this.cameraComponent = GetComponent<UnityEngine.Camera>();
				}
				return this.cameraComponent;
			}
		}

		public CameraState InitialState
		{
			get
			{
				StoreInitialState();
				return this.initialState;
			}
		}

		public CameraStateFlag Flag
		{
			get { return this.flag; }
			set { this.flag = value; }
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Called when the player's world is set up: the camera starts at its initial pose with
		/// every flag set.
		/// </summary>
		public static void Initialize(IPlayer player)
		{
			CameraController controller = Instance;
			if (controller)
			{
				controller.Flag = CameraStateFlag.everything;
				controller.SetCameraState(controller.InitialState);
			}
		}

		/// <summary>
		/// Stops a running move; its callback is not called.
		/// </summary>
		public static void Clear()
		{
			if (instance)
			{
				instance.StopMove();
			}
		}

		#endregion

		#region MonoBehaviourSingleton

		protected override void OnStart()
		{
			base.OnStart();
			StoreInitialState();
		}

		protected override void OnDestroy()
		{
			StopMove();
			base.OnDestroy();
		}

		/// <summary>
		/// Runs after the tweens of the frame, so a move that leaves the bounds is held at their
		/// edge.
		/// </summary>
		private void LateUpdate()
		{
			if ((this.flag & CameraStateFlag.ClampCameraBounds) == CameraStateFlag.ClampCameraBounds
				&& this.cameraBounds.size != Vector3.zero)
			{
				Vector3 position = cachedTransform.position;
				Vector3 min = this.cameraBounds.min;
				Vector3 max = this.cameraBounds.max;
				cachedTransform.position = new Vector3(Mathf.Clamp(position.x, min.x, max.x),
														Mathf.Clamp(position.y, min.y, max.y),
														Mathf.Clamp(position.z, min.z, max.z));
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Tweens the camera to the pose in time seconds and then calls onComplete. A time of zero
		/// or less sets the pose at once and calls onComplete before returning. A move started
		/// while another runs replaces it.
		/// </summary>
		public void Move(Vector3 position, Quaternion rotation, float time, GoEaseType easeType, GoUpdateType updateType, Action onComplete)
		{
			StopMove();

			if (time <= 0f)
			{
				SetPose(position, rotation);
				if (onComplete != null)
				{
					onComplete();
				}
				return;
			}

			GoTweenConfig config = new GoTweenConfig()
				.position(position)
				.rotation(rotation)
				.setEaseType(easeType)
				.setUpdateType(updateType)
				.onComplete(tween =>
				{
					if (this.moveTween == tween)
					{
						this.moveTween = null;
					}
					if (onComplete != null)
					{
						onComplete();
					}
				});

			this.moveTween = Go.to(cachedTransform, time, config);
		}

		/// <summary>
		/// Brings the object to the middle of the view, zoom units in front of the camera, keeping
		/// the camera's rotation. Smooth tweens there in focusTime seconds, otherwise the camera
		/// jumps. The offset is added to the object's position.
		/// </summary>
		public void FocusObject(Transform target, bool smooth, float zoom = 5f, Vector3? offset = null, Action onComplete = null)
		{
			Vector3 targetPosition = target.position + (offset.HasValue ? offset.Value : Vector3.zero);
			Quaternion rotation = cachedTransform.rotation;
			Vector3 position = targetPosition - rotation * Vector3.forward * zoom;

			Move(position, rotation, smooth ? this.focusTime : 0f, this.focusEaseType, GoUpdateType.TimeScaleIndependentUpdate, onComplete);
		}

		public CameraState GetCameraState()
		{
			return new CameraState(cachedTransform.position, cachedTransform.rotation);
		}

		/// <summary>
		/// Sets the pose at once, stopping a running move.
		/// </summary>
		public void SetCameraState(CameraState state)
		{
			StopMove();
			SetPose(state.position, state.rotation);
		}

		#endregion

		#region Private Methods

		private void StoreInitialState()
		{
			if (!this.hasInitialState)
			{
				this.initialState = GetCameraState();
				this.hasInitialState = true;
			}
		}

		private void SetPose(Vector3 position, Quaternion rotation)
		{
			cachedTransform.position = position;
			cachedTransform.rotation = rotation;
		}

		private void StopMove()
		{
			if (this.moveTween != null)
			{
				this.moveTween.destroy();
				this.moveTween = null;
			}
		}

		#endregion
	}
}
