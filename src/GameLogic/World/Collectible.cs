/*
 * Pooled pickup that shows a world item. The player can click it to collect it, or, when its
 * record asks for auto-collect, it collects itself three seconds after setup. UpdateData binds the
 * record and starts the optional timer. Collect plays the collect messages on the UI canvas, hands
 * the record to the local player and returns the object to the pool. OnReturnedToPool clears the
 * record and stops a pending timer, so a reused object starts fresh. UpdateData must run before
 * any click, because Collect reads the record.
 */
namespace HorseHotel.GameLogic.World
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.Pooling;
    using elbeRo.Singleton;

    using HorseHotel.GameLogic.Items;
    using HorseHotel.GameLogic.Player;
    using HorseHotel.UI;
    using HorseHotel.UI.Menus;
    using HorseHotel.UI.Menus.UIHUDMenu;
    using System.Collections;

    using Coroutine = elbeRo.General.Coroutine;

    [AddComponentMenu("HorseHotel/GameLogic/World/Collectible")]
    public sealed class Collectible : CachedMonoBehaviour, IPointerClickHandler
    {
        // -----------------------------------
        // Properties
        // -----------------------------------
        public CollectibleRecord CollectibleRecord { get; private set; }

        // -----------------------------------
        // Variables
        // -----------------------------------
        private Coroutine collectCoroutine;

        // -----------------------------------
        // Events
        // -----------------------------------
        public void UpdateData( CollectibleRecord collectibleRecord )
        {
            CollectibleRecord = collectibleRecord;

            // Auto-collect fires Collect when the three second wait job completes, but not when
            // the job is killed.
            if ( collectibleRecord.AutoCollect )
            {
                collectCoroutine = Coroutine.Create( WaitAndCollect( 3.0f ), true );
                // The handler runs on kill too, after OnReturnedToPool cleared the record, so a
                // killed job collects nothing.
                collectCoroutine.OnJobComplete += (wasKilled) => { if ( !wasKilled ) Collect(); };
            }
        }

        /// <summary>
        /// A click collects at once, whether or not an auto-collect wait is still running.
        /// </summary>
        public void OnPointerClick( PointerEventData eventData )
        {
            Collect();
        }

        // -----------------------------------
        // Helper
        // -----------------------------------
        private void Collect()
        {
            // The item record is captured in a local so the delayed highlight callback below still
            // has it after the pool clears CollectibleRecord.
            var itemRecord = CollectibleRecord.ItemRecord;

            // Do the UI Blub
            var sourcePosition = cachedGameObject.WorldToPointOnRectTransform( UICanvas.Instance.cachedRectTransform );
            // The canvas point that the message and icons move toward is looked up from the item
            // settings.
            var targetPosition = UICanvas.GetTargetPosition( itemRecord.ItemSettings );
            // For example, a count of 5 gives the label "x5 " followed by the localized item name.
            var labelText = "x" + itemRecord.Count + " " + itemRecord.GetLocalizedName();

            // First display the item name
            UICanvas.ShowItemCollectMessage( null, labelText, itemRecord.ItemSettings.PickSound, null, sourcePosition, targetPosition );

            // Then spawn multiple icons
            Coroutine.Create( UICanvas.ShowItemsCollectMessage( itemRecord.ItemSettings.SmallIcon, itemRecord.Count, null, itemRecord.ItemSettings.RewardSound, sourcePosition, targetPosition, 0.1f, () =>
            {
                // Callback handed to the icon sequence, which spawns one icon per counted item
                // with a 0.1 second spacing.
                UIHUDMenu.Instance.HighlightCollect( itemRecord );
            } ), true );

            // The player receives the record before the object goes back to the pool, because the
            // pool return clears CollectibleRecord in OnReturnedToPool.
            LocalPlayer.Instance.Collect( CollectibleRecord );
            GameObjectPool.ReturnToPool( cachedGameObject );
        }

        /// <summary>
        /// Only waits and then drops its own handle; the collect itself happens in the
        /// OnJobComplete handler attached in UpdateData.
        /// </summary>
        private IEnumerator WaitAndCollect( float time )
        {
            yield return new WaitForSeconds( time );

            // Cleared so that a later OnReturnedToPool does not try to kill a job that has already
            // finished.
            collectCoroutine = null;
        }

        // -----------------------------------
        // Pooling
        // -----------------------------------
        private void OnReturnedToPool()
        {
            // Cleared first, so a kill handler that runs afterwards sees no record.
            CollectibleRecord = null;
            
            if ( collectCoroutine != null )
            {
                collectCoroutine.KillCoroutine();
                collectCoroutine = null;
            }
        }
    }
}
