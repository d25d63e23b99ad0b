/*
 * Dressage trick asset holding a serialized gesture, an animation trigger name and a gesture icon.
 * All three have public setters, so code can change them at runtime.
 */
using OneDollar;
using UnityEngine;

using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.General;

namespace HorseHotel.GameLogic.Minigames.Dressage
{
    public sealed class DressageTrickSettings : IdAsset
    {
        [SerializeField]
        private SerializedGesture gesture;
        /// <summary>
        /// The inspector offers only these trigger names, but the public setter stores any string.
        /// </summary>
        [SerializeField]
        [StringPopup(
                "Dressage_PirouetteLeft",
                "Dressage_PirouetteRight",
                "Dressage_Piaffe",
                "Dressage_Passage",
                "Dressage_WalkBackwards",
                "Dressage_Capriole",
                "Dressage_SpanishStep"
            )]
        private string animationTrigger;
        [SerializeField]
        private Sprite gestureIcon;


        public string AnimationTrigger { get { return this.animationTrigger; } set { this.animationTrigger = value; } }
        public SerializedGesture Gesture { get { return this.gesture; } set { this.gesture = value; } }
        public Sprite GestureIcon { get { return this.gestureIcon; } set { this.gestureIcon = value; } }
    }
}
