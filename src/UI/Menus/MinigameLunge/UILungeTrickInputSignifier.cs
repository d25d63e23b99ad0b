/*
 * Marks one timed input of a lunge trick and keeps itself over a bone of the horse. Show stores
 * the bone and two callbacks, then starts a coroutine that waits until the input window opens,
 * shows a circle and shrinks or grows it along the trick's curve, with the curve value kept as
 * precision. A press during the window reports the current precision; if the window lapses,
 * precision becomes 0. Either way one success or fail effect plays and the success callback runs
 * before the destroy callback. When the marker goes back to a pool, the coroutine is killed, the
 * press handler removed and the callbacks dropped.
 */
using System;
using System.Collections;
using HorseHotel.GameLogic.Minigames.Lunge;
using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.UI;
using Coroutine = elbeRo.General.Coroutine;

namespace HorseHotel.UI.Menus.MinigameLunge
{
    [AddComponentMenu("HorseHotel/UI/Menus/MinigameLunge/UI: Lunge Trick Input Signifier")]
    public class UILungeTrickInputSignifier : CachedMonoBehaviour
    {
        [SerializeField]
        private GameObject button;
        [SerializeField]
        private GameObject image;
        [SerializeField]
        private ParticleSystem successEffect;
        [SerializeField]
        private ParticleSystem failEffect;
        [SerializeField]
        private AudioObject successSFX;
        [SerializeField]
        private AudioObject failSFX;

        private bool followBonePosition;
        private Transform bone;
        /// <summary>
        /// Holds the input window as range.x, the seconds before it opens, and range.y, the seconds
        /// at which it closes, both counted from Show.
        /// </summary>
        private BodyPartTypeAndRange input;

        private Action<UILungeTrickInputSignifier, float> successCallback;
        private Action<UILungeTrickInputSignifier> destroyCallback;

        /// <summary>
        /// The current curve value, which is what a press reports; it is set to 0 once the window
        /// has passed.
        /// </summary>
        private float precision;

        private Coroutine animationCoroutine;
        private Image raycastComponent;

        /// <summary>
        /// Set by the first success or fail effect; while it exists, no second effect or sound
        /// plays for this marker.
        /// </summary>
        private ParticleSystem currentEffect;


        protected override void OnEnable()
        {
            base.OnEnable();
            raycastComponent = GetComponent<Image>();
            raycastComponent.raycastTarget = false;
            // This subscription is removed in OnReturnedToPool.
            UGUIEventListener.Get(button).onPointerDown += HandleButtonClickEvent;
        }

        private void LateUpdate()
        {
            if (followBonePosition)
            {
                // LateUpdate runs after animation updates, so the marker follows the bone's final
                // position for the frame, projected onto this rect transform using the bone's
                // layer.
                transform.position = bone.gameObject.GetWorldCenter().WorldToPointOnRectTransform(bone.gameObject.layer, cachedRectTransform);
            }
        }

        public void Show(LungeTrickSettings trick, BodyPartTypeAndRange input, Transform bone, Action<UILungeTrickInputSignifier> destroyCallback, Action<UILungeTrickInputSignifier, float> successCallback)
        {
            this.bone = bone;
            this.input = input;
            this.successCallback = successCallback;
            this.destroyCallback = destroyCallback;

            Image image = this.image.GetComponent<Image>();
            image.enabled = false;
            // Raycasts on this object stay off until the window opens, so the marker does not
            // catch pointer events early.
            raycastComponent = GetComponent<Image>();
            raycastComponent.raycastTarget = false;
            followBonePosition = true;
            animationCoroutine = Coroutine.Create(AnimateInputCircle(trick, input, bone, image, destroyCallback), true, null);
        }

        private IEnumerator AnimateInputCircle(LungeTrickSettings trick, BodyPartTypeAndRange input, Transform bone, Image image, Action<UILungeTrickInputSignifier> destroyCallback)
        {
            // Example: a range of (0.5, 1.5) shows the circle 0.5 seconds after Show and keeps it
            // for 1 second.
            yield return new WaitForSeconds(input.range.x);
            image.enabled = true;
            raycastComponent.raycastTarget = true;

            float rangeDuration = input.range.y - input.range.x;
            float time = 0f;
            while (time <= rangeDuration)
            {
                // Maps elapsed time to 0 to 1 across the window; with a 1 second window, 0.25
                // seconds in gives 0.25, and the curve value there becomes both the scale and the
                // precision.
                float pointOnCurve = ((time / 1f) / rangeDuration);
                precision = trick.InputCircleAnimationCurve.Evaluate(pointOnCurve);
                image.transform.localScale = Vector3.one * precision;
                yield return new WaitForEndOfFrame();
                // Time advances after each frame's wait, so the loop can run once with time
                // slightly above zero and stops after the first frame past rangeDuration.
                time += Time.deltaTime;
            }
            // A missed window reports precision 0 through the same callback path as a press.
            precision = 0;

            image.enabled = false;
            if (!currentEffect)
            {
                currentEffect = Instantiate(failEffect, cachedTransform.position, cachedTransform.rotation, cachedTransform.parent);
                AudioManager.Play(failSFX, null);
            }
            PrecisionCallback();
        }

        private void HandleButtonClickEvent(GameObject go)
        {
            if (!currentEffect)
            {
                currentEffect = Instantiate(successEffect, cachedTransform.position, cachedTransform.rotation, cachedTransform.parent);
                AudioManager.Play(successSFX, null);
            }
            // The callbacks run on every press that reaches this handler, even when an effect
            // already exists.
            PrecisionCallback();
        }

        private void PrecisionCallback()
        {
            if (successCallback != null)
            {
                // The success callback receives the precision before the destroy callback runs.
                successCallback(this, precision);
            }
            if (destroyCallback != null)
            {
                destroyCallback(this);
            }

        }

        private void OnReturnedToPool()
        {
            if (animationCoroutine != null)
            {
                animationCoroutine.KillCoroutine();
            }
            UGUIEventListener.Get(button).onPointerDown -= HandleButtonClickEvent;
            // The callbacks are cleared so a pooled marker cannot report to an earlier trick.
            destroyCallback = null;
            successCallback = null;
        }

    }

}
