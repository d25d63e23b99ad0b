namespace HorseHotel.GameLogic.Horses
{
	using Agent;
	using GameLogic.Player;
	using elbeRo.Extensions;
	using Items;
	using Minigames;
	using Minigames.StateMachine;
	using System.Collections.Generic;
	using UI;
	using UnityEngine;
	using UnityEngine.EventSystems;

	public sealed class HorseController : AbstractAgentController, IMinigameTarget
	{
		#region Constructors

		/// <summary>
		/// Links are made both ways so the record and the agent can each reach this controller. The
		/// agent setter also applies the record's textures, so the record must be valid here.
		/// </summary>
		public HorseController(HorseRecord record, AbstractHorseAgent agent) : base(record, agent)
		{
			// assign the horse record to its controller
			record.Controller = this;
			// assign the horse controller to its monobehaviour agent
			agent.Controller = this;
		}

		#endregion Constructors

		#region Properties

		public AbstractHorseAgent HorseAgent { get { return (AbstractHorseAgent)Agent; } }

		public HorseRecord HorseRecord { get { return (HorseRecord)Record; } }

		public override MinigameRuntime CurrentMinigameRuntime { get; set; }

		#endregion Properties

		#region Methods

		public override void TryInteraction(AbstractHorseAgent agent)
		{
			// trigger interactions
			if (MinigameRuntimeManager.Current == null && IsInteractable)
			{
				MinigameRuntimeManager.StartMinigame(MinigameDatabase.CloseUpMinigame, this);
			}
		}

		public void DropItem(ItemSettings itemSettings)
		{
			ItemRecord itemRecord = new ItemRecord(itemSettings);
			// The item is added to the player's record before any animation, so the reward is kept
			// even if the visuals fail.
			LocalPlayer.Instance.Record.AddItem(itemRecord);

			string itemMessage = "x" + itemRecord.Count + " " + itemRecord.GetLocalizedName();

			#region Drop Animation

			// Pointer id 0 is the first touch on mobile and -1 is the left mouse button otherwise.
			// The animation starts wherever the horse was tapped.
			int pointerID = (Application.isMobilePlatform) ? 0 : -1;
			var pointerEventData = elbeRo.Input.AdvancedInputModule.Current.GetLastPointerEventDataPublic(pointerID);

			Vector3 screenPoint = elbeRo.Singleton.MonoBehaviourSingleton<UICanvas>.Instance.cachedRectTransform.ScreenPointToWorldPoint(pointerEventData.position);
			Vector3 screenDrop = UICanvas.GetTargetPosition(itemSettings);

			UICanvas.ShowItemCollectMessage(
				itemSprite: null,
				text: itemMessage,
				itemSound: itemSettings.PickSound,
				trailParticles: null,
				startPoint: screenPoint,
				endPoint: screenDrop,
				endCallback: null
			);

			#endregion

			// The second, delayed message flies the item icon to the HUD and highlights the
			// collected item when it lands.
			elbeRo.General.Coroutine.Create(routine: UICanvas.ShowItemsCollectMessage(
				itemSettings.SmallIcon,
				itemCount: itemRecord.Count,
				itemName: null,
				rewardSound: itemRecord.ItemSettings.RewardSound,
				startPoint: screenPoint,
				endPoint: screenDrop,
				delay: 0.1f,
				endCallBack: () => { HorseHotel.UI.Menus.AbstractMenuSingleton<HorseHotel.UI.Menus.UIHUDMenu.UIHUDMenu>.Instance.HighlightCollect(itemRecord); },
				trailParticles: null
			), autoStart: true);
		}

		public void DropRandomItem()
		{
			DropItem(GameSettings.GetRandomItem());
		}

		public void OnAddRemoveSatisfaction(int points, bool added)
		{
		}

		#endregion Methods

		#region Interface Fields

		public bool IsInteractable
		{
			get
			{
				return HorseAgent.AgentIsInteractable;
			}
			set
			{
				HorseAgent.AgentIsInteractable = value;
			}
		}

		/// <summary>
		/// The cameras used for the minigame steps.
		/// </summary>
		public HorseMinigameStepCameras MinigameStepCameras
		{
			get
			{
				return this.HorseAgent.MinigameStepCameras;
			}
		}

		/// <summary>
		/// Colliders that the brush will be dragged over.
		/// </summary>
		public List<Collider> BrushMinigameColliders
		{
			get
			{
				return HorseAgent.MinigameColliders;
			}
		}

		#endregion

		#region Operators
		/// <summary>
		/// Return false if the object is nonexistent.
		/// </summary>
		/// <param name="obj">The object in question.</param>
		/// <returns></returns>
		public static implicit operator bool(HorseController obj)
		{
			// Lets a controller be tested with if (controller), as in HorseManager.SpawnHorse and
			// HorseRecord.
			return !(obj == null);
		}

		/// <summary>
		/// Return false if the object is nonexistent.
		/// </summary>
		/// <param name="obj">The object in question.</param>
		/// <returns></returns>
		public static bool operator true(HorseController obj)
		{
			return !(obj == null);
		}

		/// <summary>
		/// Return false if the object is nonexistent.
		/// </summary>
		/// <param name="obj">The object in question.</param>
		/// <returns></returns>
		public static bool operator false(HorseController obj)
		{
			return obj == null;
		}
		#endregion Operators

		public void GiveTreat(ItemRecord treatItem)
		{
			HorseAgent.GiveTreat(treatItem);
		}

		public void React()
		{
			HorseAgent.React();
		}
	}
}
