/*
 * Drives the dressage minigame menu: while enabled it listens for dressage trick events and shows
 * the gesture to draw plus a result mark for each trick. A Start event shows the gesture icon and
 * loops a particle trail along the gesture path as a preview, and it also allows drawing input.
 * While drawing is allowed, Update moves a second trail with the pointer. Success and Fail mark
 * the trick's slot and stop the preview, which ends drawing. allowDrawingInput and trailTween are
 * shared between the event handler, Update and the stop routine, and OnDisable resets the whole
 * view for the next session.
 */
using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.Platform;
using HorseHotel.Events.Minigame;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Input;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.UI;
using OneDollar;
using elbeRo.StateMachine;
using elbeRo.AssetVerifier.Attributes;
using Coroutine = elbeRo.General.Coroutine;

namespace HorseHotel.UI.Menus.MinigameDressage
{
    [AddComponentMenu("HorseHotel/UI/Menus/MinigameDressage/UI: MinigameDressage")]
    public class UIMinigameDressage : AbstractMenuSingleton<UIMinigameDressage>
    {
        [SerializeField, VerifyNotNull, Header("Buttons")]
        private GameObject backButton;

        [SerializeField]
        private Image gestureIcon;
        [SerializeField, Header("Particle Trails")]
        private ParticleSystem gestureTrail;
        /// <summary>
        /// Follows the player's pointer while drawing is allowed, as opposed to gestureTrail, which
        /// plays the preview path.
        /// </summary>
        [SerializeField]
        private ParticleSystem inputTrail;
        /// <summary>
        /// Scale passed to the gesture path builder, so it sizes the preview path.
        /// </summary>
        [SerializeField, Range(0.1f, 1f)]
        private float gestureTrailScale;
        /// <summary>
        /// Seconds the preview tween takes for one pass along the path.
        /// </summary>
        [SerializeField, Range(0.1f, 5f)]
        private float gestureTrailDuration;

        [SerializeField]
        private GoEaseType easeType;

        /// <summary>
        /// The three trick lists are indexed by the event's TrickCount, so each must hold at least
        /// TrickCount + 1 entries; slot 0 is the first trick.
        /// </summary>
        [SerializeField, Header("Trick Icons")]
        private List<Text> trickIds;
        [SerializeField]
        private List<Image> trickCheckMarks;
        [SerializeField]
        private List<Image> trickCrossMarks;

        /// <summary>
        /// Kept so the stop routine can destroy the looping preview tween; a new Start destroys the
        /// previous one first.
        /// </summary>
        private GoTween trailTween;

        private bool allowDrawingInput;
        private ParticleSystem.EmissionModule inputEmission;

        /// <summary>
        /// hasInput is this frame's pointer state and hadInput the previous frame's; comparing the
        /// two finds the frame a press begins.
        /// </summary>
        private bool hasInput;
        private bool hadInput;

        protected override void Awake()
        {
            base.Awake();
            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
            inputEmission = inputTrail.emission;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The listener is added here and removed in OnDisable, so trick events reach the menu
            // only while it is enabled.
            AbstractSingleton<EventSystem>.Instance.AddListener<DressageTrickEvent>(HandleDressageTrickEvent);
        }

        /// <summary>
        /// Stops the gesture preview and resets all trick icons to the unplayed look so the next
        /// session starts clean.
        /// </summary>
        private void OnDisable()
        {
            AbstractSingleton<EventSystem>.Instance.RemoveListener<DressageTrickEvent>(HandleDressageTrickEvent);
            StopDrawingGesturePreview();

            gestureIcon.enabled = false;
            // Hides all result marks and shows the trick ids again, returning every slot to its
            // unplayed look.
            trickCheckMarks.ForEach(e => e.gameObject.SetActive(false));
            trickCrossMarks.ForEach(e => e.gameObject.SetActive(false));
            trickIds.ForEach(e => e.gameObject.SetActive(true));
        }

        protected override void Update()
        {
            base.Update();
            if (allowDrawingInput)
            {
                hasInput = InputHelper.IsInputAvailable();
                // On the first frame of a press the trail is reset so it jumps to the pointer; on
                // later held frames it only moves. For example, frames with no input, input and
                // input give a reset on the second frame and a move on the third.
                if (hasInput && !hadInput)
                {
                    Vector3 inputScreenPosition = InputHelper.GetInputScreenPosition();
                    ResetTrail(inputScreenPosition);
                }
                else if (hasInput)
                {
                    Vector3 inputScreenPosition = InputHelper.GetInputScreenPosition();
                    UpdateTrail(inputScreenPosition);
                }
                // hadInput is only updated while drawing is allowed.
                hadInput = hasInput;
            }
        }

        private void UpdateTrail(Vector3 screenPosition)
        {
            // Converts the pointer's screen position to a world position using this menu's rect
            // transform, so the trail sits on the menu's plane.
            inputTrail.transform.position = cachedRectTransform.ScreenPointToWorldPoint(screenPosition);
        }

        private void ResetTrail(Vector3 screenPosition)
        {
            // The trail is made inactive and stops emitting before it moves, so the jump to the
            // new press point happens with emission off. It is turned back on afterwards.
            inputTrail.gameObject.SetActive(false);
            inputTrail.EnableEmission(false);
            UpdateTrail(screenPosition);
            inputTrail.EnableEmission(true);
            inputTrail.gameObject.SetActive(true);

        }

        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        private void HandleBackButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                // Unlike the close-up menu, back does not cancel the runtime; it sets the
                // BackButton trigger and leaves the result to the state machine.
                controller.SetTrigger("BackButton");
            }
        }

        private void HandleDressageTrickEvent(DressageTrickEvent e)
        {
            switch (e.EventType)
            {
                case DressageTrickEvent.DressageTrickEventType.Finished:
                    gestureIcon.enabled = false;
                    break;
                case DressageTrickEvent.DressageTrickEventType.Success:
                    // A check mark or cross replaces the trick's id text in the slot at
                    // TrickCount, and the preview and drawing stop until the next Start.
                    trickCheckMarks[e.TrickCount].gameObject.SetActive(true);
                    trickIds[e.TrickCount].gameObject.SetActive(false);
                    StopDrawingGesturePreview();
                    break;
                case DressageTrickEvent.DressageTrickEventType.Fail:
                    trickCrossMarks[e.TrickCount].gameObject.SetActive(true);
                    trickIds[e.TrickCount].gameObject.SetActive(false);
                    StopDrawingGesturePreview();
                    break;
                case DressageTrickEvent.DressageTrickEventType.Start:
                    gestureIcon.enabled = true;
                    gestureIcon.sprite = e.Trick.GestureIcon;
                    // The Start event supplies both the icon sprite and the gesture whose path is
                    // previewed.
                    StartDrawingGesturePreview(e.Trick.Gesture);
                    break;
            }
        }

        private void StartDrawingGesturePreview(SerializedGesture gesture)
        {
            // Builds the preview path from the gesture, scaled by gestureTrailScale and the parent
            // canvas scaler, then wraps it in a spline for the tween.
            List<Vector3> points = gesture.GetPath(gestureTrailScale, GetComponentInParent<CanvasScaler>());
            GoSpline spline = new GoSpline(points, true);

            // Stop runs before allowDrawingInput is set because Stop clears that flag; reversing
            // the order would leave drawing disabled.
            StopDrawingGesturePreview();
            allowDrawingInput = true;
            ParticleSystem.EmissionModule emission = gestureTrail.emission;
            // EmissionModule writes through to its particle system, so this copy, and the one
            // captured by the callbacks, switch the gesture trail's emission on and off. It starts
            // off so the trail's move to the path start leaves no particles.
            emission.enabled = false;

            GoTweenConfig tweenConfig = new GoTweenConfig()
                .setEaseType(easeType)
                .localPositionPath(spline, false, GoLookAtType.None)
                .onIterationStart(tween => 
                    {
                        // Emission is turned on only at the end of the frame, after the tween has
                        // placed the trail at the path start.
                        Coroutine.WaitForEndOfFrame(() => 
                            {
                                emission.enabled = true;
                            });
                    })
                .onIterationEnd(tween => 
                    {
                        // After each pass, emission stops and the tween holds for one second
                        // before it plays again.
                        emission.enabled = false;
                        tween.pause();
                        Coroutine.WaitForSeconds(1f, () => 
                            {
                                if (tween != null)
                                {
                                    tween.play();
                                }
                            });
                    });
            tweenConfig.loopType = GoLoopType.RestartFromBeginning;
            // With -1 iterations and restart looping, the preview repeats until
            // StopDrawingGesturePreview destroys the tween.
            tweenConfig.iterations = -1;

            trailTween = Go.to(gestureTrail.transform, gestureTrailDuration, tweenConfig);
        }

        private void StopDrawingGesturePreview()
        {
            // Disables drawing, the input trail and the gesture trail, then destroys the gesture
            // tween so its callbacks stop.
            allowDrawingInput = false;
            var emission = inputTrail.emission;
            emission.enabled = false;
            gestureTrail.EnableEmission(false);
            if (trailTween != null)
            {
                // Setting the field to null makes later stop calls, such as the one in OnDisable
                // after a trick result, skip the destroy.
                trailTween.destroy();
                trailTween = null;
            }
        }
    }
}
