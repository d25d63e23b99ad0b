/*
 * Drives the scene object of one horse: it shows the horse record's look, relays pointer input,
 * and plays reactions, idle sound, highlight and sleep effects. Setting Controller pulls texture,
 * mane side and horn from the controller's HorseRecord, and OnEnable reapplies mane and horn and
 * refreshes sleep state. Awake builds EventTrigger entries that forward click, enter, exit, down,
 * up and drop to the C# events, while Update raises OnPointerMove by polling the input module. The
 * highlight and sleep effects come from the pool, and each is tracked in one field, so at most one
 * of each exists.
 */
using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Agent;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.World;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.Camera;
using HorseHotel.UI.Menus.MainMenu;
using elbeRo.Animation;
using elbeRo.Attributes;
using elbeRo.Audio;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.General;
using elbeRo.Input;
using elbeRo.Pooling;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Horses
{
	public abstract class AbstractHorseAgent : AbstractAgent
	{
		#region Unity Editor values

		// Animation
		[SerializeField, AnimatorParameter(AnimatorControllerParameterType.Trigger)]
		[Header("Animation")]
		private string treatTrigger;
		[SerializeField, AnimatorParameter(AnimatorControllerParameterType.Trigger)]
		private string reactTrigger;

		// Sounds
		[SerializeField]
		[Header("Default Sounds")]
		private AudioObject idleAudio;
		[SerializeField]
		private AudioObject treatAudio;
		[SerializeField]
		private AudioObject reactAudio;
		
		// CloseUp Minigame
		[SerializeField]
		[Header("Close Up Minigame")]
		private Camerapoint closeUpCamera;

		// Minigame Fields
		[SerializeField]
		[Header("Minigame Fields")]
		private HorseMinigameStepCameras minigameStepCameras;
		[SerializeField]
		private List<Collider> minigameColliders;

		// Highlighting
		[SerializeField]
		[Header("Highlight")]
		private GameObject highlightFX;
		[SerializeField]
		private Vector3 highlightOffset;

		// Sleeping
		[SerializeField]
		[Header("Sleep VFX")]
		private GameObject sleepEffectPrefab;

		// Bodyparts
		[SerializeField]
		[Header("Bodyparts")]
		private List<BodyPartTypeAndCollider> bodyParts;
		[SerializeField, VerifyNotNull]
		[Header("Optional Bodyparts")]
		protected GameObject leftMane;
		[SerializeField, VerifyNotNull]
		protected GameObject rightMane;
		[SerializeField, VerifyNotNull]
		protected GameObject unicornHorn;

		[SerializeField]
		[Header("UI Exclamation Point Signifier")]
		private UIExclamationPointSignifier exclamationPointPrefab;
		[SerializeField]
		private Transform exclamationPointAttachmentBone;

		#endregion

		/// <summary>
		/// Filled lazily from the renderer in the MainTexture getter, or set from the horse
		/// settings by the Controller setter.
		/// </summary>
		private Texture2D mainTexture;

		private Collider cachedCollider;
		private Animator cachedAnimator;
		private GameObject highlightInstance;
		private ShadowController blobShadow;
		
		#region Events

		public event Action<AbstractHorseAgent, PointerEventData> OnPointerDown;
		public event Action<AbstractHorseAgent, PointerEventData> OnPointerUp;
		public event Action<AbstractHorseAgent, PointerEventData> OnPointerEnter;
		public event Action<AbstractHorseAgent, PointerEventData> OnPointerExit;
		public event Action<AbstractHorseAgent, PointerEventData> OnPointerClickEvent;
		public event Action<AbstractHorseAgent, PointerEventData> OnPointerMove;
		public event Action<AbstractHorseAgent, PointerEventData> OnDrop;

		#endregion

		#region Sleep

		private GameObject sleepEffect;

		#endregion

		#region Properties
		public override IAgentController Controller
		{
			set
			{
				base.Controller = value;

				if (Controller != null)
				{
					// The controller's record must be a HorseRecord. The texture is replaced only
					// when the settings have one; otherwise the mesh keeps its current texture.
					HorseSettings settings = (Controller.Record as HorseRecord).Settings;
					if (settings && settings.MainTexture)
					{
						MainTexture = settings.MainTexture;
					}

					SetManeSide();
					SetUnicornHorn();
				}
			}
			get { return base.Controller; }
		}

		public HorseSettings Settings
		{
			get
			{
				// This is a hard cast, so a controller of another type throws. The bool test
				// returns null while no controller is set.
				HorseController controller = (HorseController) Controller;
				if (controller)
					return controller.HorseRecord.Settings;
				return null;
			}
		}

		public Texture2D MainTexture
		{
			get
			{
				if (!mainTexture)
				{
					// Reads the first material of the first SkinnedMeshRenderer in the children.
					// The field stays null while no renderer exists, so later calls retry.
					SkinnedMeshRenderer renderer = GetComponentInChildren<SkinnedMeshRenderer>();
					if (renderer)
						mainTexture = (Texture2D)renderer.materials[0].mainTexture;
				}

				return mainTexture;
			}
			set
			{
				mainTexture = value;

				SkinnedMeshRenderer renderer = GetComponentInChildren<SkinnedMeshRenderer>();
				if (renderer)
				{
					// Renderer.materials gives this renderer its own material instances, so the
					// new texture affects only this horse. A second material slot, when present,
					// gets the same texture.
					renderer.materials[0].mainTexture = mainTexture;

					if (renderer.materials.Length > 1 && renderer.materials[1])
						renderer.materials[1].mainTexture = mainTexture;
				}
			}
		}
		
		public bool AgentIsInteractable
		{
			get
			{
				// True only when the collider, if there is one, is enabled and the UGUI listener
				// allows input; the setter switches both together.
				return (cachedCollider == null || cachedCollider.enabled) && UGUIEventListener.Get(cachedGameObject).Interactable;
			}
			
			set
			{
				if(cachedCollider)
				{
					cachedCollider.enabled = value;
				}
				UGUIEventListener.Get(cachedGameObject).Interactable = value;
			}
		}

		public Camerapoint CloseUpCamera
		{
			get { return closeUpCamera; }
		}

		public ShadowController BlobShadow
		{
			get
			{
				if (blobShadow == null)
				{
					// Inactive children are searched too, which matters because MovePosition
					// deactivates the shadow.
					blobShadow = GetComponentInChildren<ShadowController>(true);
				}
				return blobShadow;
			}
		}
		
		public List<Collider> MinigameColliders
		{
			get { return minigameColliders; }
		}

		public HorseMinigameStepCameras MinigameStepCameras { get { return minigameStepCameras; } }

		public List<BodyPartTypeAndCollider> BodyParts
		{
			get { return bodyParts; }
		}

		public Transform ExclamationPointAttachmentBone
		{
			get { return exclamationPointAttachmentBone; }
		}

		public UIExclamationPointSignifier ExclamationPointPrefab
		{
			get { return exclamationPointPrefab; }
		}

		#endregion
		
		#region Unity methods

		protected override void Awake()
		{
			base.Awake();
			
			cachedCollider = GetComponent<Collider>();
			cachedAnimator = GetComponent<Animator>();
			
			// Run once per object; each further call would add another set of trigger entries and
			// raise every pointer event again.
			InitializeEventTrigger();
		}
		
		protected override void OnEnable()
		{
			base.OnEnable();

			// The first enable starts the idle sound; later enables resume the instance that
			// OnDisable paused.
			EnableIdleAudio(true);
			UpdateSleepStatus();
			SetManeSide();
			SetUnicornHorn();
		}

		private void OnDisable()
		{
			EnableIdleAudio(false);
		}

		protected override void OnDestroy()
		{
			if (Controller != null)
				HorseManager.RemoveHorse((HorseController) Controller);

			CleanUpSleepEffect();

			base.OnDestroy();
		}

		protected virtual void Update()
		{
			if (InputHelper.IsInputAvailable())
			{
				// Pointer id 0 is the first touch on mobile; -1 is the left mouse button id used
				// by Unity's pointer input modules.
				int pointerId = Application.isMobilePlatform ? 0 : -1;

				PointerEventData data = AdvancedInputModule.Current.GetLastPointerEventDataPublic(pointerId);
				
				// The event fires only while this object is under the pointer and the pointer
				// moved this frame.
				if (data != null && data.hovered.Contains(cachedGameObject))
				{
					if (data.delta.sqrMagnitude > 0f && OnPointerMove != null)
					{
						OnPointerMove(this, data);
					}
				}
			}
		}
		
		#endregion
		
		#region Positioning

		public override void MovePosition(Vector3 position) 
		{
			// The shadow is hidden while the horse jumps to the new position and is turned back on
			// at the end of the frame.
			BlobShadow.cachedGameObject.SetActive(false);
			cachedTransform.position = position;
			elbeRo.General.Coroutine.WaitForEndOfFrame(() => { BlobShadow.cachedGameObject.SetActive(true); });
		}

		#endregion

		#region Reactions

		public void GiveTreat(ItemRecord treatItem)
		{
			if (cachedAnimator)
			{
				// Both the treat animation and its sound need an Animator; without one, neither
				// plays.
				cachedAnimator.SetTrigger(treatTrigger);
				if (treatAudio)
				{
					AudioManager.Play(treatAudio);
				}
			}
		}

		public void React()
		{
			if (cachedAnimator)
			{
				cachedAnimator.SetTrigger(reactTrigger);
				if (reactAudio)
				{
					AudioManager.Play(reactAudio);
				}
			}
		}

		#endregion

		private void InitializeEventTrigger()
		{
			// An EventTrigger already on the object is reused, so its existing entries stay
			// alongside the ones added here.
			EventTrigger trigger = GetComponent<EventTrigger>();
			if (trigger == null)
			{
				trigger = cachedGameObject.AddComponent<EventTrigger>();
			}

			AddEventTrigger(trigger, EventTriggerType.PointerClick, delegate(BaseEventData eventData)
			{
				// Each entry casts the event data to PointerEventData and passes this horse as the
				// sender; the null check skips events with no subscribers.
				if (OnPointerClickEvent != null)
					OnPointerClickEvent(this, (PointerEventData) eventData);
			});
			
			AddEventTrigger(trigger, EventTriggerType.PointerEnter, delegate(BaseEventData eventData)
			{
				if (OnPointerEnter != null)
					OnPointerEnter(this, (PointerEventData) eventData);
			});
			
			AddEventTrigger(trigger, EventTriggerType.PointerExit, delegate(BaseEventData eventData)
			{
				if (OnPointerExit != null)
					OnPointerExit(this, (PointerEventData) eventData);
			});
			
			AddEventTrigger(trigger, EventTriggerType.PointerDown, delegate(BaseEventData eventData)
			{
				if (OnPointerDown != null)
					OnPointerDown(this, (PointerEventData) eventData);
			});
			
			AddEventTrigger(trigger, EventTriggerType.PointerUp, delegate(BaseEventData eventData)
			{
				if (OnPointerUp != null)
					OnPointerUp(this, (PointerEventData) eventData);
			});

			AddEventTrigger(trigger, EventTriggerType.Drop, delegate(BaseEventData eventData)
			{
				if (OnDrop != null)
					OnDrop(this, (PointerEventData) eventData);
			});
		}
		
		private static void AddEventTrigger(EventTrigger trigger, EventTriggerType eventTriggerType, UnityEngine.Events.UnityAction<BaseEventData> callback)
		{
			var entry = new EventTrigger.Entry();
			entry.eventID = eventTriggerType;
			entry.callback.AddListener(callback);
			trigger.triggers.Add(entry);
		}

		public override void TriggerAnimation(string trigger, int index = -1)
		{
			if (cachedAnimator)
			{
				cachedAnimator.SetTrigger(trigger);
			}
		}
		
		public override void PlayAnimation(string name, int index = -1)
		{
			if (cachedAnimator)
			{
				cachedAnimator.Play(name);
			}
		}
		
		protected AudioObjectComponent idleInstance;

		private void EnableIdleAudio(bool enable)
		{
			// Example: enable true with no instance plays the clip attached to the transform,
			// enable false pauses it, and enable true again continues the same instance. Without
			// idleAudio, nothing happens.
			if (idleAudio)
			{
				if (!idleInstance && enable)
				{
					idleInstance = AudioManager.Play(idleAudio, cachedTransform);
				}
				else if (enable)
				{
					idleInstance.Continue();
				}
				else if (!enable && idleInstance)
				{
					idleInstance.Pause();
				}
			}
		}

		/// <summary>
		/// The highlight is parented to the horse and placed at the horse's position plus
		/// highlightOffset.
		/// </summary>
		public void ShowHighlight(bool show)
		{
			if (show)
			{
				if (highlightFX && !highlightInstance)
				{
					// One instance at a time: a show while one is shown keeps it, and hide returns
					// it.
					highlightInstance = GameObjectPool.Instantiate(highlightFX, cachedTransform,
						cachedTransform.position + highlightOffset);
				}
			}
			else
			{
				if (highlightInstance)
				{
					GameObjectPool.ReturnToPool(highlightInstance);
					highlightInstance = null;
				}
			}
		}

		public void SetManeSide()
		{
			// Without a controller the right mane shows by default; afterwards exactly one of the
			// two manes is active.
			bool isRightMane = true;

			if (Controller != null)
			{
				isRightMane = (Controller.Record as HorseRecord).IsRightMane;
			}

			rightMane.SetActive(isRightMane);
			leftMane.SetActive(!isRightMane);
		}

		private void SetUnicornHorn()
		{
			if (Controller != null)
			{
				// The record's Settings must be set. With no controller, the horn keeps whatever
				// state it had.
				unicornHorn.SetActive((Controller.Record as HorseRecord).Settings.HasHorn);
			}
		}

		public void UpdateSleepStatus(bool forceUpdate = false)
		{
			if (Controller != null)
			{
				HorseRecord horseData = Controller.Record as HorseRecord;
				if (horseData.IsTired && sleepEffect == null)
				{
					// A tired horse gets no sleep effect while a minigame runtime exists, unless
					// forceUpdate is passed. The effect sits 1.5 units above the agent's transform
					// and is parented to it.
					if(Minigames.MinigameRuntimeManager.Current == null || forceUpdate)
						sleepEffect = GameObjectPool.Instantiate(sleepEffectPrefab, horseData.Agent.Transform, horseData.Agent.Transform.position + Vector3.up * 1.5f);
				}

				// Only a horse that is no longer tired has its effect returned to the pool.
				if (!horseData.IsTired && sleepEffect != null)
				{
					CleanUpSleepEffect();
				}
			}
		}

		public void CleanUpSleepEffect()
		{
			GameObjectPool.ReturnToPool(sleepEffect);
			// Clearing the field lets UpdateSleepStatus spawn a new effect the next time the horse
			// is tired.
			sleepEffect = null;
		}
	}
}
