/*
 * Shows a pointing finger over a target object, either tapping once or swiping from a start object
 * to the target in a loop. Positions are converted from the targets' world centers into points on
 * this dialog's rect transform. A tap can hide itself after a timeout, and a swipe runs as a
 * coroutine that moves the finger along a two-point path by tween. LateUpdate hides the finger as
 * soon as its target no longer exists, and Hide cancels any pending timer and swipe before the
 * base hide runs.
 */
namespace HorseHotel.UI.Dialogs
{
    using elbeRo.General;
    using elbeRo.UI.UGUI;
    using System;
    using System.Collections;
    using UnityEngine;
    using elbeRo.Extensions;
    using elbeRo.UI;
    using System.Collections.Generic;

    /// <summary>
    /// A class which represents the tutorial finger.
    /// </summary>
    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Tutorial Finger")]
    public sealed class UITutorialFinger : AbstractDialog<UITutorialFinger>
    {
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject finger;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private ParticleSystem effect;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject indicator;
        #region Private Variables
        /// <summary>
        /// The finger stays visible only while this target exists, as checked every frame in
        /// LateUpdate.
        /// </summary>
        private GameObject currentTarget;
        /// <summary>
        /// Timer that hides a tap after its time limit; it is killed whenever a new show or a hide
        /// happens.
        /// </summary>
        private elbeRo.General.Coroutine hideCoroutine;
        /// <summary>
        /// Coroutine that loops the swipe; only one runs at a time.
        /// </summary>
        private elbeRo.General.Coroutine swipeRoutine;
        private GoTween fingerTween;
        #endregion

        #region Private Variables
        private Animator fingerAnimator;
        private int tapHash;
        private int swipeStartHash;
        private int swipeEndHash;

        #endregion
        /// <summary>
        /// Fetches the Animator when first used, in case it is needed before OnAwake has run.
        /// </summary>
        private Animator FingerAnimator
        {
            get
            {
                if (fingerAnimator == null)
                {
                    fingerAnimator = finger.GetComponent<Animator>();
                }
                return fingerAnimator;
            }
        }
        #region Initialization

        protected override void OnAwake()
        {
            base.OnAwake();
            
            this.tapHash = Animator.StringToHash("Tap");
            this.swipeStartHash = Animator.StringToHash("SwipeStart");
            this.swipeEndHash = Animator.StringToHash("SwipeRelease"); 
            fingerAnimator = finger.GetComponent<Animator>();

        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // Resets the indicator and the effect to hidden each time the dialog is enabled.
            indicator.SetActive(false);
            
            effect.gameObject.SetActive(false);
        }
        private void LateUpdate()
        {
            if (currentTarget)
            {

            }
            else
            {
                // Hides when the target has been destroyed or set to null; the IsHiding check
                // keeps Hide from being called again on every frame.
                if (!IsHiding)
                {
                    this.Hide();
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// With a null target nothing is shown, but currentTarget becomes null, so LateUpdate then
        /// hides an already open finger.
        /// </summary>
        public void Show(GameObject target, float angle = 34, float time = -1f)
        {
            this.currentTarget = target;
            if(target )
            {
                var targetPos = target.GetWorldCenter().WorldToPointOnRectTransform(currentTarget.layer, cachedRectTransform);
                this.finger.transform.position = targetPos;
                this.FingerAnimator.SetTrigger(this.tapHash);
                finger.transform.rotation = Quaternion.Euler(0,0, angle);
                // Cancels the timer of an earlier tap so that it can't hide this one.
                if(hideCoroutine != null)
                {
                    hideCoroutine.KillCoroutine();
                    hideCoroutine = null;
                }
                // A time of zero or less leaves the finger up until the target is gone or Hide is
                // called.
                if(time > 0)
                {
                    hideCoroutine = elbeRo.General.Coroutine.WaitForSeconds(time, () => 
                    {
                        Hide();
                    });
                }
                ShowInternal();
                
            }
        }

        /// <summary>
        /// Here time is the length of each swipe movement, not a hide timeout; iterations of -1
        /// loops until cancelled.
        /// </summary>
        public void ShowSwipe(GameObject start, GameObject target, float angle = 34, float time =-1, int iterations = -1, bool useTargetCenter = true)
        {
            currentTarget = target;
            finger.transform.rotation = Quaternion.Euler(0, 0, angle);
            var startPos = start.GetWorldCenter().WorldToPointOnRectTransform(start.layer, cachedRectTransform);
            var endPos = Vector3.zero;
            if (useTargetCenter)
            {
                endPos = target.GetWorldCenter().WorldToPointOnRectTransform(target.layer, cachedRectTransform);
            }
            else
            {
                endPos = target.transform.position.WorldToPointOnRectTransform(target.layer, cachedRectTransform);
            }
            finger.transform.position = startPos;
            // Stops a previous swipe and its tween before a new one starts from this start
            // position.
            CancelSwipeAnimation();
            if (hideCoroutine != null)
            {
                hideCoroutine.KillCoroutine();
                hideCoroutine = null;
            }
            base.ShowInternal();
            if (start && target)
            {
                
                swipeRoutine = elbeRo.General.Coroutine.Create(this.SwipeInternal(startPos, endPos, time, iterations));
            }
        }

        private IEnumerator SwipeInternal(Vector3 startPos, Vector3 endPos, float time, int iterations)
        {
            var spline = new GoSpline(new[] { startPos, endPos });

            int currentIteration = iterations;
            // With iterations = -1 it loops forever; with 2 it runs passes for 2, 1 and 0, three
            // in all; any other negative value runs no pass.
            while (iterations == -1 || currentIteration >= 0)
            {
                if(iterations >= 0)
                {
                    currentIteration--;
                }
                finger.transform.position = startPos;
                FingerAnimator.SetTrigger(swipeEndHash);
                // Each pass resets the finger, waits 0.5 s after release and 0.5 s after pressing,
                // then moves; the pass lasts time + 2 seconds.
                yield return new WaitForSeconds(0.5f);
                FingerAnimator.SetTrigger(swipeStartHash);
                yield return new WaitForSeconds(.5f);
                fingerTween = Go.to(this.finger.transform, time, new GoTweenConfig().positionPath(spline).onComplete(t => 
                {
                    FingerAnimator.SetTrigger(swipeEndHash);
                    
                }));
                // Waits for the movement plus one extra second before the next pass starts.
                yield return new WaitForSeconds(time + 1);
            }
        }

        public void CancelSwipeAnimation()
        {
            if(swipeRoutine != null)
            {
                swipeRoutine.KillCoroutine();
                swipeRoutine = null;
            }
            if(fingerTween != null)
            {
                // Kills every tween on the finger's transform, not just the stored one.
                Go.killAllTweensWithTarget(finger.transform);
                fingerTween = null;
            }
        }

        #endregion

        protected override void UpdateDataInternal()
        {
           
        }

        /// <summary>
        /// Stops the timer and the swipe first, so that neither restarts or moves the finger after
        /// the hide.
        /// </summary>
        public override bool Hide(Action onComplete = null)
        {
            if(hideCoroutine != null)
            {
                hideCoroutine.KillCoroutine();
                hideCoroutine = null;
            }
            CancelSwipeAnimation();
            return base.Hide(onComplete);
            
        }
        #region Event Handlers

        /// <summary>
        /// A method which performs an action when the default action is called.
        /// </summary>
        protected override void PerformDefaultAction()
        {
            
        }

        #endregion
    }

}
