/*
 * Lunge trick asset holding an animator parameter name (exposed as VictoryAnimationParameter), an
 * input-circle animation curve, phase flags and a list of body-part inputs with ranges. Code can
 * read all of them but cannot set any.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames.Lunge;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.Lunge
{
    public sealed class LungeTrickSettings : IdAsset
    {
        [SerializeField]
        [StringPopup(
            "Lunge_BendTheKnee",      
            "Lunge_Rear",                
            "Lunge_TurnAround",       
            "Lunge_Slow",
            "Lunge_Medium",
            "Lunge_Fast"
            )]
        private string animationParameter;

        [SerializeField]
        private AnimationCurve inputCircleAnimationCurve;

        /// <summary>
        /// Shown as a flag mask, so one trick can be tagged with several phases.
        /// </summary>
        [SerializeField]
        [EnumFlagMask]
        private LungeTrickPhase phase;

        /// <summary>
        /// Hidden from the default inspector and null by default, so Inputs returns null unless
        /// serialized data fills it.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        [Header("The input circle values")]
        private List<BodyPartTypeAndRange> inputs = null;
        
        public string VictoryAnimationParameter { get { return this.animationParameter; } }
        public AnimationCurve InputCircleAnimationCurve { get { return this.inputCircleAnimationCurve; } }
        public List<BodyPartTypeAndRange> Inputs { get { return inputs; } }
        public LungeTrickPhase Phase { get { return phase; } }
    }
}
