/*
 * Shows tutorial hints one at a time, in the order they were queued. Show takes a pooled Message,
 * queues it and starts a single UpdateQueue runner if none is alive. Whenever the dialog's object
 * is inactive, the runner takes the next message into currentMessage, shows it and starts a
 * WaitAndHide timeout. A hint ends when the timeout fires, when the background is pressed (its
 * callback runs first) or when PerformDefaultAction runs. Hide always kills a pending timeout, so
 * an old timer cannot close a later hint.
 */
namespace HorseHotel.UI.Dialogs
{
    using global::HorseHotel.Extensions;
    using global::HorseHotel.GameLogic;
    using elbeRo.Audio;
    using elbeRo.EventSystems;
    using elbeRo.General;
    using elbeRo.Localization;
    using elbeRo.Pooling;
    using elbeRo.UI.UGUI;
    using elbeRo.UI.UGUI.Transitions;
    using elbeRo.UI.Window;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Coroutine = elbeRo.General.Coroutine;
    using AssetVerifier = elbeRo.AssetVerifier;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Tutorial Message")]
    public class UITutorialMessage : AbstractDialog<UITutorialMessage>
    {
        [SerializeField, AssetVerifier.Attributes.VerifyNotNull]
        private Text messageText;

        [SerializeField, AssetVerifier.Attributes.VerifyNotNull]
        private GameObject background;

        [SerializeField, AssetVerifier.Attributes.VerifyNotNull, Header("Sound")]
        private AudioObject sound;

        [SerializeField, AssetVerifier.Attributes.VerifyNotNull, Header("Finger")]
        private GameObject tutorialMessageFinger;

        /// <summary>
        /// Waiting hints in FIFO order. A hint leaves this queue when it is displayed, so the
        /// visible one is no longer in it. It is emptied by cancelAll and by CancelAllMessages.
        /// </summary>
        private ListQueue<Message> messageQueue = new ListQueue<Message>();

        /// <summary>
        /// Read by UpdateDataInternal and HandleBackgroundClicked while a hint is shown.
        /// </summary>
        private Message currentMessage;

        /// <summary>
        /// Non-null only while a queue runner exists; its OnJobComplete handler nulls it, which
        /// lets the next Show start a fresh runner.
        /// </summary>
        private Coroutine updateQueueCoroutine;
        /// <summary>
        /// Timeout of the visible hint; Hide kills it and WaitAndHide clears it when it fires.
        /// </summary>
        private Coroutine waitCoroutine;

        #region Properties
        /// <summary>
        /// Also true while the last hint is still on screen, because that hint was already
        /// dequeued.
        /// </summary>
        public bool QueueIsEmpty => this.messageQueue.Count == 0;
        #endregion

        #region Unity Methods
        protected override void OnEnable()
        {
            base.OnEnable();

            // Subscribed here and removed in OnDisable, so each enable adds exactly one handler.
            UGUIEventListener.Get(this.background).onPointerDown += HandleBackgroundClicked;
            // The finger starts hidden on every enable; a caller must turn it on again for each
            // hint.
            this.tutorialMessageFinger.SetActive(false);
        }

        private void OnDisable()
        {
            this.currentMessage = null;

            UGUIEventListener.Get(this.background).onPointerDown -= HandleBackgroundClicked;
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Enabling activates the finger before fading it in. Disabling fades it out first and
        /// deactivates it only in the onHide callback, so the fade can be seen.
        /// </summary>
        public void ToggleTutorialMessageFinger(bool enable)
        {
            if (enable)
            {
                this.tutorialMessageFinger.SetActive(true);
                this.tutorialMessageFinger.GetComponent<GraphicColorTransition>().TweenIn();
            }
            else
            {
                this.tutorialMessageFinger.GetComponent<GraphicColorTransition>()
                .TweenOut(onHide: t =>
                {
                    this.tutorialMessageFinger.SetActive(false);
                });
            }
        }

        /// <summary>
        /// time is in seconds; a value of 0 or less gives the hint no timeout, so it stays until
        /// pressed or cancelled. For example, Show("a", false, 3f) followed by Show("b", false)
        /// shows "a" for 3 s, then "b" on the first frame after the dialog is inactive again.
        /// </summary>
        public void Show(string messageText, bool localize, float time = 3f, bool playSound = false, bool cancelAll = false, System.Action callback = null)
        {
            // The pooled instance is filled inside the creation callback, overwriting every field
            // of a reused message.
            var newMessage = ObjectPoolManager.CreateObject<Message>(message =>
            {
                message.Text = messageText;
                message.Time = time;
                message.Localize = localize;
                message.PlaySound = playSound;
                message.Callback = callback;
            });
            
            // Cancelling kills the queue runner and hides the current hint before clearing, so the
            // new message becomes the only one waiting; the hint is hidden even when the runner
            // has already finished.
            if(cancelAll == true)
            {
                if(this.updateQueueCoroutine != null)
                {
                    this.updateQueueCoroutine.KillCoroutine();
                }
                Hide();

                this.messageQueue.Clear();
            }

            this.messageQueue.Enqueue(newMessage);

            // A runner that is already alive picks up the new message on a later frame, so only
            // one runner exists at a time.
            if (this.updateQueueCoroutine == null)
            {
                this.updateQueueCoroutine = Coroutine.Create(UpdateQueue());
                // Runs both when the runner is killed and when its queue runs dry.
                this.updateQueueCoroutine.OnJobComplete += wasKilled =>
                {
                    this.updateQueueCoroutine = null;
                };
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Acts like a background press: the hint's callback runs, then the dialog hides.
        /// </summary>
        protected override void PerformDefaultAction()
        {
            this.HandleBackgroundClicked(null);
        }
        #endregion

        #region AbstractDialog
        /// <summary>
        /// The pending timeout is killed before hiding, so it cannot later close a hint shown after
        /// this one.
        /// </summary>
        public override bool Hide(System.Action onComplete = null)
        {
            if(this.waitCoroutine != null)
            {
                this.waitCoroutine.KillCoroutine();
                this.waitCoroutine = null;
            }

            return base.Hide(onComplete);
        }
        #endregion

        #region AbstractDialog<UITutorialMessage>
        /// <summary>
        /// Hide is skipped when the dialog is already hiding. The runner is not killed here; it
        /// ends on its next check because the queue is empty.
        /// </summary>
        public void CancelAllMessages()
        {
            if (!this.isHiding)
            {
                this.Hide();
            }

            this.messageQueue.Clear();
        }
        #endregion

        #region AbstractDialog<T>
        protected override void UpdateDataInternal()
        {
            // Localize decides whether Text is a key passed to Localizer.Get or is shown as
            // written.
            this.messageText.text = this.currentMessage.Localize ? Localizer.Get(this.currentMessage.Text) : this.currentMessage.Text;
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// Polls once per frame and ends when nothing is queued.
        /// </summary>
        private IEnumerator UpdateQueue()
        {
            while (this.messageQueue.Count > 0)
            {                
                // An inactive object means the previous hint has finished hiding, so the next one
                // may be shown.
                if (!this.cachedGameObject.activeSelf)
                {
                    this.currentMessage = this.messageQueue.Dequeue();

                    this.ShowInternal();

                    // Stored so that Hide, a press or a cancel can stop this timeout early.
                    this.waitCoroutine = Coroutine.Create(this.WaitAndHide(this.currentMessage.Time));
                }

                yield return null;
            }
        }

        private IEnumerator WaitAndHide(float time)
        {
            // With a time of 0 or less nothing is scheduled, and the hint stays open.
            if (time > 0)
            {
                yield return new WaitForSeconds(time);

                // Cleared before Hide, so Hide does not try to kill this same running coroutine.
                this.waitCoroutine = null;
                this.Hide();
            }
        }
        #endregion

        #region EventHandlers
        private void HandleBackgroundClicked(GameObject go)
        {
            // The isHiding guard keeps repeated presses during the hide transition from running
            // the callback again.
            if (!this.isHiding)
            {
                if(this.currentMessage.Callback != null)
                {
                    this.currentMessage.Callback();
                }

                this.Hide();
            }
        }
        #endregion

        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
        }

        #region Inner Classes
        /// <summary>
        /// A pooled record of one queued hint. OnReturnedToPool resets all fields, with Time set to
        /// -1 (no timeout), so a reused instance carries nothing over.
        /// </summary>
        private class Message : IPoolObject
        {
            public string Text { get; set; }
            public float Time { get; set; }
            public bool Localize { get; set; }
            public bool PlaySound { get; set; }
            public System.Action Callback { get; set; }

            public void OnReturnedToPool()
            {
                this.PlaySound = false;
                this.Time = -1;
                this.Text = null;
                this.Localize = false;
                this.Callback = null;
            }
        }
        #endregion
    }
}
