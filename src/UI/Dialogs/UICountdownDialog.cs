/*
 * Modal countdown that shows the remaining whole seconds and plays a tick with animation and sound
 * each time a second boundary is crossed. At the end it shows a localized zero text, waits one
 * second, runs the callback and hides itself. The countdown can be paused through
 * CountDownStopped, and only one countdown coroutine runs at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using elbeRo.UI.Window;
using elbeRo.General;
using elbeRo.Audio;
using elbeRo.Attributes;
using elbeRo.Localization;
using Coroutine = elbeRo.General.Coroutine;


namespace HorseHotel.UI.Dialogs
{
    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Countdown Dialog")]
    public sealed class UICountdownDialog : AbstractDialog<UICountdownDialog>
    {
        [SerializeField]
        Animator cachedAnimator;

        [SerializeField]
        [LocalizedString]
        string zeroSecondsRemainingText;

        [SerializeField]
        Text secondsRemainingText;

        [SerializeField]
        AudioObject counterTickAudio;

        [SerializeField]
        AudioObject counterFinishedAudio;

        float countdownTime = 0;
        /// <summary>
        /// Whole-second floor last announced; a tick fires whenever the floor of countdownTime
        /// differs from it.
        /// </summary>
        int lastIntReached  = 0;
        Coroutine countdownCoroutine;
        int playCountdownEffectTriggerHash;
        bool countDownStopped = false;
        public bool CountDownStopped
        {
            get { return countDownStopped; }
            set
            {
                Debug.Log("Countdown stopped: " + value);
                countDownStopped = value;
            }
        }


        protected override void OnAwake()
        {
            base.OnAwake();
            playCountdownEffectTriggerHash = Animator.StringToHash("PlayCountdownEffect");
        }

        public void Show(System.Action onComplete, int countdownLength)
        {
            ShowInternal();

            countdownTime = countdownLength;
            lastIntReached = countdownLength;

            // A second Show during a running countdown resets the time but keeps the first
            // coroutine and its onComplete; the new callback is not used.
            if (countdownCoroutine == null)
            {
                countdownCoroutine = Coroutine.Create(CountDownCoroutine(onComplete));
            }
        }

        protected override void UpdateDataInternal()
        {
            
        }

        IEnumerator CountDownCoroutine(System.Action onComplete)
        {
            while (countdownTime > 0)
            {
                // While stopped, time does not advance but the loop keeps waiting frame by frame,
                // so the countdown never finishes while paused.
                if (!CountDownStopped)
                {
                    countdownTime -= Time.deltaTime;
                    // Example starting from 3: after a 0.02 s frame the time is 2.98, the text
                    // reads 3, and the floor 2 differs from 3, so a tick plays; the next ticks
                    // come on passing 1 and 0.
                    secondsRemainingText.text = Mathf.CeilToInt(countdownTime).ToString();
                    if (lastIntReached != Mathf.FloorToInt(countdownTime))
                    {
                        lastIntReached = Mathf.FloorToInt(countdownTime);
                        cachedAnimator.SetTrigger(playCountdownEffectTriggerHash);
                        AudioManager.Play(counterTickAudio);
                    }
                }
                yield return new WaitForEndOfFrame();
            }

            cachedAnimator.SetTrigger(playCountdownEffectTriggerHash);
            AudioManager.Play(counterFinishedAudio);
            secondsRemainingText.text = Localizer.Get(zeroSecondsRemainingText);
            yield return new WaitForSeconds(1f);

            // onComplete runs before the coroutine reference is cleared, so a Show called from
            // inside it starts no new countdown.
            onComplete();
            countdownCoroutine = null;
            Hide();
        }
    }
}
