/*
 * Displays one prize slot on the spinning wheel and keeps the ItemSettings and color that were
 * assigned to it. UpdateData sets the icon, tints the slice and writes the count, formatted as
 * credits for coin items and as "x" plus the number otherwise. Returning to the pool drops the
 * item reference.
 */
namespace HorseHotel.UI.Dialogs
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using elbeRo.General;
    using elbeRo.Pooling;
    using elbeRo.Extensions;
    using elbeRo.Attributes;
    using HorseHotel.GameLogic.Items;
    using HorseHotel.Extensions;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Spinning Wheel Item")]
    public sealed class UISpinningWheelItem : CachedMonoBehaviour
    {
        #region Serialized Variables

        /// <summary>
        /// A reference to the image.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Image image;

        /// <summary>
        /// A reference to the slice image.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Image slice;

        /// <summary>
        /// A reference to the count text. 
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text countText;
        #endregion
        /// <summary>
        /// Read by the wheel when it reports the winning slot.
        /// </summary>
        public ItemSettings Item
        {
            get;
            private set;
        }

        public Color32 Color
        {
            get;
            private set;
        }

        public void UpdateData(ItemSettings item, Color32 color)
        {
            this.Color = color;
            this.Item = item;
            this.image.ApplySprite(item.Image);
            this.slice.color = color;
            // Coin items show their count in credit format, and any other item shows a multiplier
            // such as "x3".
            if (item.GetComponent<CoinComponent>())
            {
                this.countText.text = item.Count.ToCredits();
            }
            else
            {
                this.countText.text = "x" + item.Count;
            }
        }

        private void OnReturnedToPool()
        {
            // Leaves a pooled instance without an item until UpdateData runs again.
            this.Item = null;
        }
    }
}
