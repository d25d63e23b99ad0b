/*
 * Jumping-minigame obstacle that a caller queries with the horse position through GetCurrentZone.
 * Each query sorts the position into the pre-jump, jump-off or post-jump band along world z and
 * rescales the UI jump button; entering the jump-off band starts the horse's jump animation. Once
 * a Current obstacle is passed it becomes Passed. If the jump button was never clicked inside a
 * band, it then plays the fail animation, effect and sounds. The click handler depends on the
 * currentZone left by the latest query.
 */
using elbeRo.Audio;
using elbeRo.Attributes;
using elbeRo.General;

using UnityEngine;

using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using elbeRo.UI.UGUI;
using HorseHotel.UI.Menus.MinigameJumping;
using HorseHotel.UI.Menus;


namespace HorseHotel.GameLogic.World.Buildings
{
    [AddComponentMenu("HorseHotel/GameLogic/World/Buildings/Jumping Obstacle")]
    public class JumpingObstacle : CachedMonoBehaviour
    {
        [SerializeField]
        private ObstacleState obstacleState = ObstacleState.Future;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        [StringPopup(
            "Jump_Typ1_High", 
            "Jump_Typ1_Low",
            "Jump_Typ2_High",
            "Jump_Typ2_Low",
            "Jump_Typ3_High"
            )]
        private string jumpAnimationTrigger;
        [SerializeField]
        private ParticleSystem failEffect;
        /// <summary>
        /// Only yMin and yMax of these rects are used: they are offsets from the obstacle's z,
        /// mirrored by the sign of its forward z.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private Rect preJumpZone;
        [SerializeField]
        [HideInInspector]
        private Rect jumpOffZone;
        [SerializeField]
        [HideInInspector]
        private Rect postJumpZone;
        [SerializeField]
        private AudioObject failSound;
        [SerializeField]
        private AudioObject obstacleFailSound;
        [SerializeField]
        private AudioObject successSound;

        /// <summary>
        /// Holds the state from the latest GetCurrentZone call, which clicks and fails key off.
        /// Neither flag below is reset in this class, so an obstacle records at most one fail.
        /// </summary>
        private ObstacleZone currentZone = ObstacleZone.None;
        private bool jumpButtonWasClicked = false;
        private bool hasFailed = false;
        
        public ObstacleState ObstacleState { get { return this.obstacleState; } set { this.obstacleState = value; } }
        public Rect PreJumpZone { get { return this.preJumpZone; } set { this.preJumpZone = value; } }
        public Rect JumpOffZone { get { return this.jumpOffZone; } set { this.jumpOffZone = value; } }
        public Rect PostJumpZone { get { return this.postJumpZone; } set { this.postJumpZone = value; } }
        public Animator FailAnimator { get { return this.animator; } }
        public bool HasFailed { get { return this.hasFailed; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            this.failEffect.Stop();

            // Requires the jumping UI instance to exist when the obstacle is enabled; OnDisable
            // removes the same handler, so re-enabling does not stack subscriptions.
            UGUIEventListener.Get(UIMinigameJumping.Instance.JumpButton).onPointerClick += HandleJumpButtonClicked;
        }
        
        void OnDisable()
        {
            UGUIEventListener.Get(UIMinigameJumping.Instance.JumpButton).onPointerClick -= HandleJumpButtonClicked;
        }

        public ObstacleZone GetCurrentZone(Vector3 horsePosition)
        {
            if (this.obstacleState == ObstacleState.Passed)
            {
                this.currentZone = ObstacleZone.None;
                return ObstacleZone.None;
            }

            if (IsContained(horsePosition, this.preJumpZone))
            {
                if (this.currentZone != ObstacleZone.PreJump)
                {
                    this.currentZone = ObstacleZone.PreJump;
                }

                LerpUIJumpButtonScale(horsePosition, this.preJumpZone, true);
            }
            else if (IsContained(horsePosition, this.jumpOffZone))
            {
                // This guard fires the jump trigger once per entry into the band rather than on
                // every query.
                if (this.currentZone != ObstacleZone.JumpOff) 
                {
                    // Assumes the minigame target is a HorseController; otherwise the cast gives
                    // null and the Agent access throws.
                    var horse = (MinigameRuntimeManager.Current.Target as HorseController);
                    horse.Agent.TriggerAnimation(this.jumpAnimationTrigger);
                    this.currentZone = ObstacleZone.JumpOff;
                }
                UIMinigameJumping.Instance.SetJumpButtonScale(1f);
            }
            else if (IsContained(horsePosition, this.postJumpZone))
            {
                if (this.currentZone != ObstacleZone.PostJump)
                {
                    this.currentZone = ObstacleZone.PostJump;
                }

                LerpUIJumpButtonScale(horsePosition, this.postJumpZone, false);
            }
            else
            {
                // Example: an obstacle at z 10 facing negative z, with its post band at y 1 to 3,
                // covers z 7 to 9 and sets the threshold at 7. With the other bands at larger y, a
                // position outside every band meets it only once it is past 9.
                if (this.obstacleState == ObstacleState.Current
                    && horsePosition.z >= transform.position.z + this.postJumpZone.yMax * Mathf.Sign(transform.forward.z))
                {
                    this.currentZone = ObstacleZone.None;
                    this.obstacleState = ObstacleState.Passed;
                    UIMinigameJumping.Instance.SetJumpButtonScale(UIMinigameJumping.Instance.MaxRectScale);

                    // A click in any band, even pre-jump, counts as success; hasFailed keeps the
                    // fail from repeating.
                    if (!this.jumpButtonWasClicked && !this.hasFailed)
                    {
                        // Fail
                        this.animator.SetTrigger("Fail");
                        this.hasFailed = true;
                        this.failEffect.Play();

                        AudioManager.Play(this.failSound, null);
                        AudioManager.Play(this.obstacleFailSound, null);
                    }
                }
                else
                {
                    UIMinigameJumping.Instance.SetJumpButtonScale(UIMinigameJumping.Instance.MaxRectScale);
                    this.currentZone = ObstacleZone.None;
                }
            }

            return this.currentZone;
        }

        /// <summary>
        /// t is 0 at the zone's yMin edge and 1 at its yMax edge, and Lerp clamps it. In the
        /// pre-jump band the scale goes from 1 up to MaxRectScale; in the post-jump band it goes
        /// from MaxRectScale back to 1. If MaxRectScale were 2, the halfway point would give 1.5.
        /// </summary>
        private void LerpUIJumpButtonScale(Vector3 horsePosition, Rect zone, bool increaseScale)
        {
            float minScale = increaseScale ? 1f : UIMinigameJumping.Instance.MaxRectScale;
            float maxScale = !increaseScale ? 1f : UIMinigameJumping.Instance.MaxRectScale;
            float minZ = transform.position.z + zone.yMin * Mathf.Sign(transform.forward.z);
            float maxZ = transform.position.z + zone.yMax * Mathf.Sign(transform.forward.z);
            float t = Mathf.Abs((horsePosition.z - minZ) / (maxZ - minZ));
            UIMinigameJumping.Instance.SetJumpButtonScale(Mathf.Lerp(minScale, maxScale, t));
        }

        /// <summary>
        /// A position matches only when its z lies from maxZ up to minZ. For example, an obstacle
        /// at z 10 facing negative z with a band at y 2 to 5 gives minZ 8 and maxZ 5, so z from 5
        /// to 8 is inside.
        /// </summary>
        private bool IsContained(Vector3 horsePosition, Rect zone)
        {
            float minZ = transform.position.z + zone.yMin * Mathf.Sign(transform.forward.z);
            float maxZ = transform.position.z + zone.yMax * Mathf.Sign(transform.forward.z);
            return horsePosition.z <= minZ && horsePosition.z >= maxZ;
        }

        private void HandleJumpButtonClicked(GameObject go)
        {
            if (this.currentZone != ObstacleZone.None)
            {
                this.jumpButtonWasClicked = true;
                AudioManager.Play(this.successSound, null);
            }
        }
    }
}
