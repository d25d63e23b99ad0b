using HorseHotel.GameLogic.Minigames;
using elbeRo.Extensions;
using elbeRo.Input;
using elbeRo.UI.UGUI;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace HorseHotel.UI.Menus.MinigamePet
{
	/// <summary>
	/// The pet minigame's menu: the player strokes the horse with swipes, which the minigame's
	/// state machine reads. While the state machine has them activated, a trail and an effect
	/// follow the finger.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Menus/MinigamePet/UI: MinigamePet")]
	public class UIMinigamePet : AbstractMenuSingleton<UIMinigamePet>
	{
		[SerializeField, VerifyNotNull, Header("Buttons")]
		private GameObject backButton;

		[SerializeField, VerifyNotNull, Header("Input")]
		private ParticleSystem petTrail;
		[SerializeField, VerifyNotNull]
		private ParticleSystem petEffect;

		private bool petTrailActivated;
		private bool petEffectActivated;

		private bool hadInput;

		#region Properties
		/// <summary>
		/// Set by the TogglePetTrail action; the trail draws only while a finger is down.
		/// </summary>
		public bool PetTrailActivated
		{
			get { return petTrailActivated; }
			set
			{
				petTrailActivated = value;
				petTrail.EnableEmission(value && hadInput);
			}
		}

		/// <summary>
		/// Set by the TogglePetEffect action; the effect plays only while a finger is down.
		/// </summary>
		public bool PetEffectActivated
		{
			get { return petEffectActivated; }
			set
			{
				petEffectActivated = value;
				petEffect.EnableEmission(value && hadInput);
			}
		}
		#endregion

		#region Initialization
		protected override void Awake()
		{
			base.Awake();

			UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// Each visit starts with both off until the state machine turns them on.
			hadInput = false;
			PetTrailActivated = false;
			PetEffectActivated = false;
		}
		#endregion

		#region Input
		protected override void Update()
		{
			base.Update();

			bool hasInput = InputHelper.IsInputAvailable();
			if (hasInput)
			{
				Vector3 position = cachedRectTransform.ScreenPointToWorldPoint(InputHelper.GetInputScreenPosition());
				petTrail.transform.position = position;
				petEffect.transform.position = position;
			}

			// On the frame a touch begins the trail only moves, so no streak is drawn from where the
			// last stroke ended.
			petTrail.EnableEmission(petTrailActivated && hasInput && hadInput);
			petEffect.EnableEmission(petEffectActivated && hasInput);

			hadInput = hasInput;
		}

		protected override void HandleEscapeEvent()
		{
			base.HandleEscapeEvent();

			UGUIEventListener.Get(backButton).OnPointerClick(null);
		}
		#endregion

		#region Private Callbacks
		private void HandleBackButtonClickEvent(GameObject go)
		{
			// The back button does nothing when no minigame is running.
			if (MinigameRuntimeManager.Current)
			{
				MinigameRuntimeManager.Current.CancelMinigame();
			}
		}
		#endregion
	}
}
