using System;
using elbeRo.Serialization;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.GameLogic.Stable
{
    /// <summary>
    /// Stable record holds whether the stable is clean and has food and water.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class StableRecord : SerializedUnique
    {
        [SerializeField]
        [System.Runtime.Serialization.DataMember]
        private bool isClean;
        
        [SerializeField]
        [System.Runtime.Serialization.DataMember]
        private bool hasFood;
       
        [SerializeField]
        [System.Runtime.Serialization.DataMember]
        private bool hasWater;
        
        public bool IsClean
        {
            get { return isClean; }
        }
        
        public bool HasFood
        {
            get { return hasFood; }
        }
        
        public bool HasWater
        {
            get { return hasWater; }
        }

        /// <summary>
        /// Method called on day cycle, marks the stable as dirty and without food and water while horses are active.
        /// </summary>
        public void OnDayCycled()
        {
            // With no active horses the daily reset is skipped, so an empty stable keeps whatever
            // clean, food and water state it had.
            if (LocalPlayer.Instance.ActiveHorsesCount > 0)
            {
                // All three flags drop together, so each new day the player must clean, feed and
                // water again before the matching checks pass.
                isClean = false;
                hasWater = false;
                hasFood = false;
            }
        }
        
        /// <summary>
        /// Method to set the hasWater variable
        /// </summary>
        /// <param name="hasWater">The boolean value we want to change hasWater to</param>
        public void GiveWater(bool hasWater = true)
        {
            // Passing false empties the water again; the parameter shadows the field, so the
            // assignment needs this.
            this.hasWater = hasWater;
        }

        /// <summary>
        /// Method to set the hasFood variable
        /// </summary>
        /// <param name="hasFood">The boolean value we want to change hasFood to</param>
        public void GiveFood(bool hasFood = true)
        {
            // Passing false removes the food again; the parameter shadows the field, so the
            // assignment needs this.
            this.hasFood = hasFood;
        }        

        /// <summary>
        /// Method to set the isClean variable
        /// </summary>
        /// <param name="isClean">The boolean value we want to change isClean to</param>
        public void RemoveDirt(bool isClean = true)
        {
            // Passing false marks the stable dirty again; the parameter shadows the field, so the
            // assignment needs this.
            this.isClean = isClean;
        }   
    }
}
