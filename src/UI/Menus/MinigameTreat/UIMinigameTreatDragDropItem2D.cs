/*
 * Treat tile that shows an item's sprite, its attribute icon and how many the player owns. The
 * count is recomputed from the local player's inventory on every redraw. LocalPlayer add/remove
 * events and the event system's ItemAddedEvent trigger redraws, and all are subscribed only while
 * the tile is enabled. A drag can start only with at least one in stock. The tile then shows the
 * stock minus one and adds itself to DraggedItems. Ending the drag removes it and redraws the real
 * count after half a second. Pressing an empty tile opens the shop for that item.
 */
using System.Collections.Generic;
using HorseHotel.Events.Player.Inventory;
using HorseHotel.GameLogic;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Player;
using HorseHotel.Input;
using HorseHotel.UI.Dialogs;
using elbeRo.EventSystems;
using elbeRo.General;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HorseHotel.UI.Menus.MinigameTreat
{
    [AddComponentMenu("UI/Menus/UI: Minigame Treat DragDropItem2D")]
	public sealed class UIMinigameTreatDragDropItem2D : DragDropItem2D
    {
        public HorseAttributeType AttributeType
        {
            get
            {
                // Read from the settings' HorseAttributeComponent, so UpdateData must have been
                // called first.
                return itemSettings.GetComponent<HorseAttributeComponent>().AttributeType;
            }
        }

        [SerializeField] Image image;
        [SerializeField] Image attributeCategoryIcon;
        [SerializeField] Text countText;

        private Vector3 originalPosition;
        private HorseHotel.GameLogic.Items.ItemSettings itemSettings;
        /// <summary>
        /// Set only by the record overload of UpdateData. It stays unset for treats the player does
        /// not own.
        /// </summary>
        private ItemRecord itemRecord;

        protected override void Awake()
        {
			base.Awake();

			originalPosition = cachedTransform.localPosition;
        }

        protected override void OnEnable()
        {
			base.OnEnable();

            // Both events share one handler, because any change is handled by recounting.
            LocalPlayer.OnItemAdded += OnItemCountChanged;
            LocalPlayer.OnItemRemoved += OnItemCountChanged;

            UGUIEventListener.Get(image.gameObject).onPointerDown += HandlePointerDown;

            AbstractSingleton<elbeRo.EventSystems.EventSystem>.Instance.AddListener<ItemAddedEvent>(HandleItemAddedEvent);
        }

        private void OnDisable()
        {
            LocalPlayer.OnItemAdded -= OnItemCountChanged;
            LocalPlayer.OnItemRemoved -= OnItemCountChanged;

            UGUIEventListener.Get(image.gameObject).onPointerDown -= HandlePointerDown;

            AbstractSingleton<elbeRo.EventSystems.EventSystem>.Instance.RemoveListener<ItemAddedEvent>(HandleItemAddedEvent);
        }

        void OnItemCountChanged(ItemRecord item)
        {
            // Only records of this tile's own item cause a redraw. Changes to other treats are
            // ignored.
            if (item.ItemSettingsId.Equals(itemSettings.Id))
            {
                UpdateData(item);
            }
        }

        internal void UpdateData(ItemRecord item)
        {
            itemSettings = item.ItemSettings;
            itemRecord = item;

            DisplayItem();
        }

        internal void UpdateData(HorseHotel.GameLogic.Items.ItemSettings itemSettings)
        {
            this.itemSettings = itemSettings;

            DisplayItem();
        }

        /// <summary>
        /// countDelta previews a pending use. For example, with 3 owned, a drag start passes -1 and
        /// the tile shows "2".
        /// </summary>
        private void DisplayItem(int countDelta = 0)
        {
            var attribute = itemSettings.GetComponent<HorseAttributeComponent>();
            image.sprite = itemSettings.Image;
            attributeCategoryIcon.sprite = GameSettings.GetIconForHorseAttribute(attribute.AttributeType);
            countText.text = "" + (ItemCount + countDelta);
        }

        public int ItemCount
        {
            get
            {
                // Uses the first inventory record with this settings id, and returns 0 when there
                // is none.
                var item = LocalPlayer.Instance.FindFirstItem((e) => { return e.ItemSettingsId.Equals(itemSettings.Id); });

                return item != null ? item.Count : 0;
            }
        }

		public override void OnBeginDrag (PointerEventData eventData)
		{
            if (Interactable)
            {
                // With no stock, the drag is ignored silently and the tile is not registered as
                // dragged.
                if (ItemCount <= 0)
                {
                    return;
                }

                DisplayItem(-1);

                // The Contains check keeps at most one entry for this tile in DraggedItems.
                if (!DraggedItems.Contains(this))
                {
                    DraggedItems.Add(this);
                }

            }
            else {
                Debug.Log("Treat is not interactable");
            }
        }

        public HorseHotel.GameLogic.Items.ItemSettings ItemSettings { get { return itemSettings; } }

        private void HandlePointerDown(GameObject button)
        {
            // The shop opens only for an empty, interactable tile whose settings are set.
            if (ItemCount <= 0 && Interactable && itemSettings != null)
            {
                MonoBehaviourSingleton<UIShopDialog>.Instance.Show(itemSettings);
            }
        }

        public override void OnEndDrag (PointerEventData eventData)
        {
            if (DraggedItems.Contains(this))
            {
                DraggedItems.Remove(this);
            }


            // The count is redrawn half a second later with no delta, replacing the minus-one
            // preview with the inventory's actual count at that time.
            elbeRo.General.Coroutine.WaitForSeconds(0.5f, () => { DisplayItem(); });
        }

        private void HandleItemAddedEvent(ItemAddedEvent e)
        {
            // Redraws on any item added, since the count is recomputed from the inventory anyway.
            DisplayItem();
        }
    }
}
