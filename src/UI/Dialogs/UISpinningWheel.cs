/*
 * A prize wheel that the player flicks by dragging; a 2D rigidbody then spins it down, and it
 * reports the slot that ends up at the top. Initialize lays out one pooled item per prize around a
 * circle and resets the wheel to a resting, kinematic state. Drag callbacks turn the transform
 * directly and measure the angular speed; a release faster than 360 degrees per second hands that
 * speed to physics in FixedUpdate. When the spin slows to 1 degree per second or less, FixedUpdate
 * stops the body, picks the slot from the final angle and raises OnFinishedSpin. After that, drags
 * are ignored until Initialize is called again.
 */
namespace HorseHotel.UI.Dialogs
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using elbeRo.General;
    using elbeRo.Pooling;
    using elbeRo.Extensions;
    using elbeRo.Attributes;

    using elbeRo.Audio;
    using HorseHotel.GameLogic.Items;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Spinning Wheel")]
    public sealed class UISpinningWheel : CachedMonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        #region Enums
        /// <summary>
        /// Spin lifecycle: None allows dragging, StartSpin waits for the next physics step,
        /// IsSpinning is driven by physics, and FinishedSpinning blocks input until Initialize
        /// resets it.
        /// </summary>
        private enum State
        {
            None,
            StartSpin,
            IsSpinning,
            FinishedSpinning,
        }
        #endregion

        #region Serialized Variables
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject itemPrefab;

        /// <summary>
        /// Angle in degrees between two ticker sounds.
        /// </summary>
        [SerializeField]
        private float tickDegrees = 15;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        [HeaderAttribute("Ticker")]
        private AudioObject tickerSound;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject ticker;

        [SerializeField]
        [AnimatorParameterAttribute(AnimatorControllerParameterType.Trigger, Target = "ticker")]
        private string tickerTrigger;
        #endregion

        #region Private Variables
        private List<UISpinningWheelItem> items = new List<UISpinningWheelItem>();
        private Rigidbody2D cachedRigidbody;
        /// <summary>
        /// Angular speed in degrees per second measured during the drag, and used as the starting
        /// angular velocity of the spin.
        /// </summary>
        private float velocity;
        private float lastAngle;
        /// <summary>
        /// Offset between the pointer's angle and the wheel's angle when the drag started, which
        /// keeps the wheel from snapping to the pointer.
        /// </summary>
        private float baseAngle;
        private State state = State.None;
        /// <summary>
        /// Index of the tick step the wheel is currently in; a sound plays whenever this changes.
        /// </summary>
        private int tick;
        private GoTweenConfig tickerTweenConfigLeft = new GoTweenConfig().shake(new Vector3(0, 0, -15), GoShakeType.Eulers).setEaseType(GoEaseType.Punch);
        private GoTweenConfig tickerTweenConfigRight = new GoTweenConfig().shake(new Vector3(0, 0, -15), GoShakeType.Eulers).setEaseType(GoEaseType.Punch);
        #endregion

        #region Events
        public event Action<Vector3, ItemSettings> OnFinishedSpin;
        #endregion

        #region Properties
        public bool IsSpinning
        {
            get
            {
                return this.state == State.IsSpinning;
            }
        }

        #endregion
        #region Initialization & Destruction
        protected override void Awake()
        {
            base.Awake();

            // All spinning, stopping and ticking runs through this body; without it the wheel can
            // still be dragged but never spins.
            this.cachedRigidbody = GetComponent<Rigidbody2D>();
            if (this.cachedRigidbody)
            {
                this.cachedRigidbody.isKinematic = true;
            }
            // The template stays inactive, and each copy is activated in Initialize.
            this.itemPrefab.SetActive(false);
        }

        private void FixedUpdate()
        {
            if (this.cachedRigidbody)
            {
                // The velocity is applied here rather than in OnEndDrag, so that the body's
                // kinematic flag and angular velocity change inside the physics step.
                if (this.state == State.StartSpin)
                {
                    this.cachedRigidbody.isKinematic = false;
                    this.cachedRigidbody.angularVelocity = this.velocity;
                    this.state = State.IsSpinning;

                }

                // A spin counts as finished once the angular speed is at or below 1 degree per
                // second.
                if (this.state == State.IsSpinning && Mathf.Abs(this.cachedRigidbody.angularVelocity) <= 1)
                {
                    this.cachedRigidbody.isKinematic = true;
                    this.cachedRigidbody.angularVelocity = 0;
                    this.state = State.FinishedSpinning;
                    Debug.Log("Final rotation: " + Mathf.FloorToInt(this.cachedTransform.eulerAngles.z));
                    // Item i sits at 360*i/count degrees clockwise from the top, so the slot whose
                    // layout angle matches the wheel's z rotation has been turned to the top. With
                    // 8 items and z = 100, 100*8/360 = 2.22 rounds to 2; with z = 350 it gives
                    // 7.78, which rounds to 8 and wraps to 0.
                    int correctedIndex = Mathf.RoundToInt((Mathf.FloorToInt(this.cachedTransform.eulerAngles.z) * this.items.Count) / 360f).Mod(items.Count);
                    Debug.Log("Index: " + correctedIndex);
                    var finalItem = items[correctedIndex];

                    Vector3 itemPos = finalItem.cachedTransform.position;
                    if (OnFinishedSpin != null)
                    {
                        OnFinishedSpin(itemPos, finalItem.Item);
                    }
                }
                // The tick step is floor(rotation / tickDegrees): with 15 degrees, a rotation of
                // 44 is step 2 and 46 is step 3, so a sound plays. This check also runs while the
                // wheel rests and during drags that don't go through the body.
                if (Mathf.FloorToInt(this.cachedRigidbody.rotation / tickDegrees) != tick)
                {
                    tick = Mathf.FloorToInt(this.cachedRigidbody.rotation / tickDegrees);
                    AudioManager.Play(tickerSound);
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Requires colors to have at least as many entries as items, because color i is read for
        /// each item.
        /// </summary>
        public void Initialize(List<ItemSettings> items, float radius, Color32[] colors)
        {
            this.items.Clear();
            this.state = State.None;
            if (this.cachedRigidbody)
            {
                this.cachedRigidbody.MoveRotation(0);
                this.cachedRigidbody.isKinematic = true;
                this.cachedRigidbody.angularVelocity = 0;
            }
            this.cachedTransform.rotation = Quaternion.identity;
            // Resets the tick step to the resting angle so that the first physics step doesn't
            // play a sound.
            tick = Mathf.FloorToInt(this.cachedTransform.rotation.eulerAngles.z / tickDegrees);
            GameObjectExtension.ClearChildren<UISpinningWheelItem>(this.cachedGameObject);
            // Converts the local radius into world units so that placement works at the world
            // scale of the canvas.
            radius = this.cachedTransform.TransformVector(Vector3.up * radius).magnitude;
            for (int i = 0; i < items.Count; i++)
            {

                // Slots are spread evenly; using sin for x and cos for y starts at the top and
                // goes clockwise, so with 4 items they sit at the top, right, bottom and left.
                float angle = 360f / items.Count * i;
                var localPos = new Vector3(radius * Mathf.Sin(angle * Mathf.Deg2Rad), radius * Mathf.Cos(angle * Mathf.Deg2Rad), 0);
                localPos = this.cachedTransform.rotation * localPos;
                var pos = cachedTransform.position + localPos;
                var dir = pos - this.cachedTransform.position;
                // Rotates each item so that its up direction points outward from the center.
                var targetAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;

                var newPrefab = GameObjectPool.Instantiate(this.itemPrefab, this.cachedTransform, pos, Quaternion.Euler(0, 0, targetAngle), null);
                newPrefab.SetActive(true);
                var item = newPrefab.GetComponent<UISpinningWheelItem>();
                item.UpdateData(items[i], colors[i]);
                this.items.Add(item);
            }
        }

        #endregion

        #region Callbacks

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (this.state == State.None)
            {
                // The pointer is taken relative to the wheel's center so that its angle around the
                // center can be measured.
                Vector3 offset = this.cachedRectTransform.ScreenPointToWorldPoint(eventData.position);
                offset -= this.cachedRectTransform.position;
                this.baseAngle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
                // Subtracts the wheel's current angle, read from its right axis, so the grab point
                // keeps its position on the wheel.
                this.baseAngle -= Mathf.Atan2(this.transform.right.y, this.transform.right.x) * Mathf.Rad2Deg;
                this.lastAngle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg - this.baseAngle;
                this.velocity = 0;
                if (cachedRigidbody)
                {
                    // Keeps physics from acting while the hand turns the wheel.
                    this.cachedRigidbody.isKinematic = true;
                }
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (state == State.None)
            {
                Vector3 offset = this.cachedRectTransform.ScreenPointToWorldPoint(eventData.position);
                offset -= this.cachedRectTransform.position;
                float newAngle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg - this.baseAngle;
                this.transform.rotation = Quaternion.AngleAxis(newAngle, Vector3.forward);
                // DeltaAngle takes the shorter way across the ±180 boundary; a 6-degree step in a
                // 0.02 s frame gives 300 degrees per second.
                this.velocity = Mathf.DeltaAngle(this.lastAngle, newAngle) / Time.deltaTime;
                this.lastAngle = newAngle;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (this.state == State.None)
            {
                Debug.Log(this.velocity);
                // Slow releases leave the state at None, so the player can grab and flick again.
                if (Mathf.Abs(this.velocity) > 360)
                {
                    this.state = State.StartSpin;
                }
            }
        }
        #endregion
    }
}
