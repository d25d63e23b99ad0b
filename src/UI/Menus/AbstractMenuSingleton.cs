/*
 * Base for menus that are reached through a static Instance and respond to the back key. Instance
 * searches the MenuManager's children, inactive ones included, for the first T and caches it.
 * Activate and Deactivate turn off interaction and the back button for the whole transition;
 * Activate turns both back on after the base transition finishes. Update polls Escape and "Cancel"
 * and calls HandleEscapeEvent, which does nothing unless a subclass overrides it.
 */
using UnityEngine;

namespace HorseHotel.UI.Menus
{
    using global::HorseHotel.UI.Dialogs;
    using elbeRo.Localization;
    using elbeRo.Singleton;
    using elbeRo.UI.Window;
    using System;

    public abstract class AbstractMenuSingleton<T> : Menu, ISingleton where T : Menu
    {
        private static T instance;

        #region Properties
        public static T Instance
        {
            get
            {
                // The Unity object bool test is also false for a destroyed instance, so a stale
                // cache is looked up again.
                if (!AbstractMenuSingleton<T>.instance)
                {
                    AbstractMenuSingleton<T>.instance = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentInChildren<T>(true);
                }

                return AbstractMenuSingleton<T>.instance;
            }
        }

        public virtual bool EnableBackButton { get; set; }
        #endregion

        #region AbstractMenu
        protected override void OnEnable()
        {
            // Runs on every enable, so navigation history never outlives the current menu.
            MonoBehaviourSingleton<MenuManager>.Instance.ClearNavigationHistory();

            base.OnEnable();
        }
        #endregion

        #region Unity Methods
        protected virtual void Update()
        {
            if (UnityEngine.Input.GetKeyUp(KeyCode.Escape) || UnityEngine.Input.GetButtonUp("Cancel"))
            {
                // The back key is ignored during transitions, when EnableBackButton is false, and
                // while a blocking dialog is open.
                if (this.EnableBackButton && !MonoBehaviourSingleton<MenuManager>.Instance.IsAnyBlockingDialogActive)
                {
                    this.HandleEscapeEvent();
                }
            }
        }
        #endregion

        #region AbstractMenu
        public override void Activate(System.Action onComplete = null)
        {
            this.EnableBackButton = false;
            this.SetInteractable(false);

            base.Activate(() =>
            {
                this.SetInteractable(true);

                if(onComplete != null)
                {
                    onComplete();
                }

                // Set only after the caller's onComplete has run, so the back key cannot act
                // during that callback.
                this.EnableBackButton = true;
            });
        }

        public override void Deactivate(System.Action onComplete = null)
        {
            this.EnableBackButton = false;
            this.SetInteractable(false);

            base.Deactivate(onComplete);
        }
        #endregion

        protected virtual void HandleEscapeEvent()
        {
        }
    }
}
