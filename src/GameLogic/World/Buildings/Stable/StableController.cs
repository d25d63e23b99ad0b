/*
 * Scene component for the stable that exposes its inspector-assigned colliders, cameras, animators
 * and swipe marker objects, and starts the stable minigame with itself as the target when clicked.
 * The first StableController to run Awake claims the static instance. Initialize and OnDayCycled
 * both go through that instance to write the local player's food, water and cleanliness flags into
 * the bowl, dirt and hay animators as 0 or 1 fill levels. Initialize must therefore run after
 * Awake has set the instance and after LocalPlayer.Instance exists. If more than one stable
 * awakes, the statics reach only the first one.
 */
namespace HorseHotel.GameLogic.World.Buildings.Stable
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using System;

    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.Localization;
    using elbeRo.Pooling;
    using elbeRo.Serialization;
    using elbeRo.UI;

    using HorseHotel.GameLogic.Items;
    using HorseHotel.GameLogic.Minigames;
	using HorseHotel.GameLogic.Minigames.StateMachine;
    using HorseHotel.GameLogic.Player;
    using HorseHotel.Input;
    using HorseHotel.UI;
    using HorseHotel.UI.Dialogs;

    // -------------------------------------------
	[AddComponentMenu("HorseHotel/GameLogic/World/Buildings/StableController")]
    public class StableController : AbstractClickableMonoBehaviour, IMinigameTarget
    {
        /// <summary>
        /// Its enabled flag gates clicks: HandleClickEvent starts the minigame only while this
        /// collider is enabled, so disabling it blocks a new start.
        /// </summary>
        [SerializeField, Header("Start Collider")]
        private BoxCollider stableCollider = null;
        [SerializeField]
        private GameObject startFoodMinigameGameObject = null;
        [SerializeField]
        private GameObject startWaterMinigameGameObject = null;
        [SerializeField]
        private GameObject startDirtMinigameGameObject = null;

        /// <summary>
        /// Camera points for the overall close-up and for each of the three tasks (food, water,
        /// dirt).
        /// </summary>
        [SerializeField, Header("Cameras")]
        private Camerapoint closeUpCamera = null;
        [SerializeField]
        private Camerapoint giveFoodCamera = null;
        [SerializeField]
        private Camerapoint giveWaterCamera = null;
        [SerializeField]
        private Camerapoint removeDirtCamera = null;

        /// <summary>
        /// The bowl, dirt and hay animators receive the fill-level float in RefreshStableState; the
        /// lever animators are only exposed through properties.
        /// </summary>
        [SerializeField, Header("Animators")]
        private Animator foodBowlAnimator = null;
        [SerializeField]
        private Animator foodLeverAnimator = null;
        [SerializeField]
        private Animator waterBowlAnimator = null;
        [SerializeField]
        private Animator waterLeverAnimator = null;
        [SerializeField]
        private Animator dirtHeapAnimator = null;
        [SerializeField]
        private Animator hayHeapAnimator = null;

        [SerializeField, Header("Colliders")]
        private CapsuleCollider foodLeverCollider = null;
        [SerializeField]
        private CapsuleCollider waterLeverCollider = null;
        [SerializeField]
        private CapsuleCollider dirtHeapCollider = null;

        /// <summary>
        /// Top and bottom marker objects for the food lever and the dirt heap, exposed in pairs
        /// through the properties below.
        /// </summary>
        [SerializeField, Header("Finger Swipe Pointers")]
        private GameObject foodLeverTopGameObject = null;
        [SerializeField]
        private GameObject foodLeverBottomGameObject = null;
        [SerializeField]
        private GameObject dirtHeapTopGameObject = null;
        [SerializeField]
        private GameObject dirtHeapBottomGameObject = null;

        private bool isDragging = false;
        private Vector2 dragStart = Vector2.zero;
        /// <summary>
        /// Name of the float animator parameter that all four fill animators receive;
        /// RefreshStableState writes only 0 or 1 to it.
        /// </summary>
        private String setFillLevelName = "SetFillLevel";

        /// <summary>
        /// Set by the first StableController to run Awake and never reset in this class; later
        /// instances leave it unchanged.
        /// </summary>
        private static StableController instance;

        public static StableController Instance
        {
            get
            {
                return instance;
            }
        }

        public BoxCollider StableCollider
        {
            get
            {
                return stableCollider;
            }
        }

        public GameObject StartFoodMinigameGameObject
        {
            get
            {
                return startFoodMinigameGameObject;
            }
        }

        public GameObject StartWaterMinigameGameObject
        {
            get
            {
                return startWaterMinigameGameObject;
            }
        }

        public GameObject StartDirtMinigameGameObject
        {
            get
            {
                return startDirtMinigameGameObject;
            }
        }

        public Camerapoint CloseUpCamera
        {
            get
            {
                return closeUpCamera;
            }
        }

        public Camerapoint FoodCamera
        {
            get
            {
                return giveFoodCamera;
            }
        }

        public Camerapoint WaterCamera
        {
            get
            {
                return giveWaterCamera;
            }
        }

        public Camerapoint DirtCamera
        {
            get
            {
                return removeDirtCamera;
            }
        }

        public Animator FoodBowlAnimator
        {
            get
            {
                return foodBowlAnimator;
            }
        }

        public Animator FoodLeverAnimator
        {
            get
            {
                return foodLeverAnimator;
            }
        }

        public Animator WaterBowlAnimator
        {
            get
            {
                return waterBowlAnimator;
            }
        }

        public Animator WaterLeverAnimator
        {
            get
            {
                return waterLeverAnimator;
            }
        }

        public Animator DirtHeapAnimator
        {
            get
            {
                return dirtHeapAnimator;
            }
        }

        public Animator HayHeapAnimator
        {
            get
            {
                return hayHeapAnimator;
            }
        }

        public CapsuleCollider FoodLeverCollider
        {
            get
            {
                return foodLeverCollider;
            }
        }

        public CapsuleCollider WaterLeverCollider
        {
            get
            {
                return waterLeverCollider;
            }
        }

        public CapsuleCollider DirtHeapCollider
        {
            get
            {
                return dirtHeapCollider;
            }
        }

        public GameObject FoodLeverTopGameObject
        {
            get
            {
                return foodLeverTopGameObject;
            }
        }

        public GameObject FoodLeverBottomGameObject
        {
            get
            {
                return foodLeverBottomGameObject;
            }
        }

        public GameObject DirtHeapTopGameObject
        {
            get
            {
                return dirtHeapTopGameObject;
            }
        }

        public GameObject DirtHeapBottomGameObject
        {
            get
            {
                return dirtHeapBottomGameObject;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            // Only the first instance claims the static slot, so Initialize and OnDayCycled never
            // refresh a second stable.
            if ( instance == null )
            {
                instance = this;
            }
        }

        /// <summary>
        /// The state comes from LocalPlayer.Instance rather than from the argument, so both that
        /// and instance must already be set.
        /// </summary>
        public static void Initialize( LocalPlayer localPlayer )
        {
            instance.RefreshStableState();
        }

        public static void Clear()
        {
        }

        /// <summary>
        /// Maps player flags to fill levels: the food and water bowls are full (1) when the player
        /// has food or water. The two heaps always get opposite values. For example, IsClean false
        /// gives the dirt heap 1 and the hay heap 0; IsClean true gives dirt 0 and hay 1.
        /// </summary>
        private void RefreshStableState()
        {
            foodBowlAnimator.SetFloat( setFillLevelName, LocalPlayer.Instance.HasFood ? 1 : 0 );
            waterBowlAnimator.SetFloat( setFillLevelName, LocalPlayer.Instance.HasWater ? 1 : 0 );
            dirtHeapAnimator.SetFloat( setFillLevelName, LocalPlayer.Instance.IsClean ? 0 : 1 );
            hayHeapAnimator.SetFloat( setFillLevelName, LocalPlayer.Instance.IsClean ? 1 : 0 );
        }

        /// <summary>
        /// Clicks while the start collider is disabled do nothing.
        /// </summary>
        public override void HandleClickEvent( PointerEventData eventData )
        {
            // Start Minigame
            if ( stableCollider.enabled )
            {
                MinigameRuntimeManager.StartMinigame( MinigameDatabase.StableMinigame, this );
            }
        }

        /// <summary>
        /// Assigned from outside; nothing in this class reads or writes it.
        /// </summary>
        public MinigameRuntime CurrentMinigameRuntime { get; set; }

        /// <summary>
        /// Re-runs the same refresh as Initialize, so the bowls and heaps match the player's flags
        /// after a day change.
        /// </summary>
        public static void OnDayCycled()
        {
            instance.RefreshStableState();
        }

        internal void UpdateWater( bool hasWater )
        {
            
        }

        internal void UpdateFood( bool hasFood )
        {
            
        }

        internal void UpdateDirt( bool isClean )
        {
            
        }
    }
}
