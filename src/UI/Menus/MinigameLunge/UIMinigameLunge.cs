/*
 * Runs the lunge minigame's on-screen cues and its back button. DisplayCurrentLungeTrick maps the
 * horse's body-part types to bones and creates one signifier per trick input, each placed on the
 * bone for that input's body part. It keeps every live signifier in a list. A finished signifier
 * removes itself from that list and goes to GameObjectPool, and its precision is passed to the
 * caller's callback. The back button, and Escape through it, sends all remaining signifiers to the
 * pool and then fires "BackButton" on the running minigame's state machine.
 */
using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.Lunge;
using HorseHotel.GameLogic.Player;
using HorseHotel.UI.Dialogs;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace HorseHotel.UI.Menus.MinigameLunge
{
    #region Menu

    [AddComponentMenu("HorseHotel/UI/Menus/MinigameLunge/UI: MinigameLunge")]
    public class UIMinigameLunge : AbstractMenuSingleton<UIMinigameLunge>
    {
        [HeaderAttribute("Buttons")]
        [SerializeField] [VerifyNotNull] private GameObject backButton;
        [SerializeField] private GameObject signifierPrefab;
        [SerializeField] private GameObject signifierContainer;
        /// <summary>
        /// Signifiers on screen right now, so the back button can dispose of the ones that have not
        /// finished yet.
        /// </summary>
        private List<GameObject> signifiers = new List<GameObject>();

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            #region Back Button
            // Subscribed on every enable and removed in OnDisable, so re-enabling the menu never
            // adds a second handler.
            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
            #endregion Back Button
        }

        private void OnDisable()
        {

            UGUIEventListener.Get(backButton).onPointerClick -= HandleBackButtonClickEvent;
        }

        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            // Escape simulates a back-button click with a null GameObject, which the handler never
            // reads.
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        private void HandleBackButtonClickEvent(GameObject go)
        {
            // Does nothing unless a minigame is running.
            if (MinigameRuntimeManager.Current)
            {
                var controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                if (signifiers != null)
                {
                    for (var i = 0; i < signifiers.Count; i++)
                    {
                        var signifier = signifiers[i].GetComponent<UILungeTrickInputSignifier>();
                        // The pool gets the signifiers before the list is cleared and the trigger
                        // fires, so no cue stays on screen after backing out.
                        GameObjectPool.ReturnToPool(signifiers[i]);
                    }
                    signifiers.Clear();

                }
                controller.SetTrigger("BackButton");
            }
        }

        public void DisplayCurrentLungeTrick(AbstractHorseAgent agent, LungeTrickSettings trick, Action<UILungeTrickInputSignifier, float> successCallback)
        {

            var bodyParts = new Dictionary<BodyPartType, Transform>();
            // Body parts become a lookup keyed by type. If two parts share a type, the first one's
            // bone is kept and later ones are skipped.
            for (var i = 0; i < agent.BodyParts.Count; i++)
            {
                var bodyPart = agent.BodyParts[i];
                if (!bodyParts.ContainsKey(bodyPart.bodyPartType))
                {
                    bodyParts.Add(bodyPart.bodyPartType, bodyPart.bone);
                }
            }

            for (var i = 0; i < trick.Inputs.Count; i++)
            {
                var input = trick.Inputs[i];
                var instance = Instantiate<GameObject>(signifierPrefab, signifierContainer.transform, false);
                signifiers.Add(instance);
                var signifier = instance.GetComponent<UILungeTrickInputSignifier>();
                // Each input's body-part type must be one of the horse's parts, otherwise the
                // dictionary lookup throws KeyNotFoundException. The first callback runs when a
                // signifier is finished and the second reports its precision.
                signifier.Show(trick, input, bodyParts[input.bodyPartType], (UILungeTrickInputSignifier finishedSignifier) => {
                    // The signifier leaves the list before going to the pool, so a later back
                    // click cannot send it to the pool a second time.
                    signifiers.Remove(finishedSignifier.cachedGameObject);
                    GameObjectPool.ReturnToPool(finishedSignifier.cachedGameObject);
                }, (finishedSignifier, precision) => {

                    successCallback(finishedSignifier, precision);
                });
            }

        }
    }

    #endregion Menu
}
