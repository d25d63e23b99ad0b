/*
 * Clickable body part for the lunge minigame. A click while it is interactable and has positive
 * precision reports that precision through OnBodyPartClicked and locks the part. Turning
 * interactability off before any click reports -1 instead. wasClicked is never cleared here, so
 * after one click no -1 is reported.
 */
using System;
using elbeRo.General;
using elbeRo.UI.UGUI;
using UnityEngine;


namespace HorseHotel.Minigames.Lunge
{
    [AddComponentMenu("HorseHotel/GameLogic/Minigames/Lunge/Interactable Body Part")]
    public class InteractableBodyPart : CachedMonoBehaviour
    {
        [SerializeField]
        private float precision;
        [SerializeField]
        private bool isInteractable;

        private bool wasClicked;

        public event Action<float> OnBodyPartClicked;
        public event Action<float> OnPrecisionChanged;

        public float Precision
        { 
            get { return this.precision; } 
            set
            {
                // Handlers run before the new value is stored, so reading Precision inside them
                // gives the old value.
                if (this.OnPrecisionChanged != null)
                {
                    this.OnPrecisionChanged(value);    
                }

                this.precision = value; 
            } 
        }
        public bool IsInteractable { get { return this.isInteractable; } set
            {
                if (!this.wasClicked && !value && OnBodyPartClicked != null)
                {
                    this.OnBodyPartClicked(-1);
                }

                this.isInteractable = value;

            } }

        protected override void Awake()
        {
            base.Awake();
            // Assigns rather than adds, replacing any click handler already on this listener.
            UGUIEventListener.Get(cachedGameObject).onPointerClick = HandlePointerClick;
        }

        void HandlePointerClick(GameObject go)
        {
            if (this.IsInteractable && this.precision > 0)
            {
                if (this.OnBodyPartClicked != null)
                {
                    this.OnBodyPartClicked(this.Precision);    
                }

                this.wasClicked = true;
                // Writes the field rather than the property, so this lock does not raise the -1
                // report.
                this.isInteractable = false;
            }
        }
    }
}
