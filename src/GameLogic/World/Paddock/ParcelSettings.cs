/*
 * Holds the editor-set data for one kind of parcel: its price, starting lock state, unlock reward
 * and the assets and texts shown when it unlocks. All values are read-only at runtime.
 */
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace HorseHotel.GameLogic.World.Paddock
{
    public class ParcelSettings : IdAsset
    {

        [SerializeField]
        private int coinPrice;

        [SerializeField]
        private bool initiallyUnlocked;

        [SerializeField]
        private bool unlocksHorseSlot;

        [SerializeField]
        private Sprite unlockIcon;

        [SerializeField]
        [LocalizedString]
        private string titleLoca;

        [SerializeField]
        [LocalizedString]
        private string descriptionLoca;

        [SerializeField]
        private GameObject unlockEffect;

        /// <summary>
        /// Reports only the starting state from the editor; the live state is
        /// ParcelRecord.IsUnlocked, which copies this value once when the record is built.
        /// </summary>
        public bool IsUnlocked
        {
            get
            {
                return initiallyUnlocked;
            }
        }

        public int CoinPrice
        {
            get
            {
                return coinPrice;
            }
        }

        /// <summary>
        /// Read by whatever unlocks the parcel; this class itself does nothing with the flag.
        /// </summary>
        public bool UnlocksHorseSlot
        {
            get
            {
                return unlocksHorseSlot;
            }
        }

        public Sprite UnlockIcon
        {
            get
            {
                return unlockIcon;
            }
        }

        public string TitleLoca
        {
            get
            {
                return titleLoca;
            }
        }

        public string DescriptionLoca
        {
            get
            {
                return descriptionLoca;
            }
        }

        public GameObject UnlockEffect
        {
            get
            {
                return unlockEffect;
            }
        }
    }
}
