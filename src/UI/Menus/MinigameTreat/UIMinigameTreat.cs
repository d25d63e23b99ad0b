/*
 * Treat minigame menu. On each enable it reads the current minigame's target, which must be a
 * HorseController, and shows that horse's energy and localized name. It then rebuilds one treat
 * tile for every item-settings entry in the database that has a HorseAttributeComponent. Tiles are
 * stored in SpawnedItems, keyed by attribute type. A tile is bound to the player's inventory
 * record when the player owns that treat, and to the bare settings otherwise. The back button and
 * Escape cancel the minigame. The horse-file button opens the file dialog for the target horse.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Player;
using HorseHotel.UI.Dialogs;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using UnityEngine;
using elbeRo.Pooling;
using UnityEngine.UI;
using elbeRo.General;
using elbeRo.Singleton;
using elbeRo.AssetVerifier.Attributes;

namespace HorseHotel.UI.Menus.MinigameTreat
{
    #region Menu

    [AddComponentMenu("HorseHotel/UI/Menus/MinigameTreat/UI: UIMinigameTreat")]
    public class UIMinigameTreat : AbstractMenuSingleton<UIMinigameTreat>
    {
        public elbeRo.UI.Transition.PositionTransition InteractionBarTransition
        {
            get { return interactionBarTransition; }
        }

        /// <summary>
        /// Map from horse attribute to the tile created for it, replaced on every enable.
        /// </summary>
        public Dictionary<HorseAttributeType, GameObject> SpawnedItems
        {
            get { return spawnedItems; }
            set { spawnedItems = value; }
        }

        #region Private Variables
        [SerializeField] [VerifyNotNull] private GameObject treatItemPrefab;
        [SerializeField] [VerifyNotNull] private LayoutGroup layoutGroup;

        [HeaderAttribute("Buttons")]
        [SerializeField] [VerifyNotNull] private GameObject backButton;
        [SerializeField] private GameObject horseFileButton;

        [SerializeField] private UIEnergyBarRenderer energyBar;
        /// <summary>
        /// Exposed so other code can tween the interaction bar.
        /// </summary>
        [SerializeField] elbeRo.UI.Transition.PositionTransition interactionBarTransition;

        [SerializeField] Text horseName;

        private Dictionary<HorseAttributeType, GameObject> spawnedItems;
        #endregion Private Variables

        protected override void Awake()
        {
            base.Awake();
            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
            UGUIEventListener.Get(horseFileButton).onPointerClick += HandleHorseFileButtonClickEvent;

            // The template prefab is kept inactive, so each spawned tile must be activated
            // explicitly.
            treatItemPrefab.SetActive(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            HorseController horseController = MinigameRuntimeManager.Current.Target as HorseController;
            energyBar.SetEnergyLevel(horseController.HorseRecord);
            horseName.text = horseController.HorseRecord.GetLocalizedName();

            // Rebuilt on every enable so that counts and owned items are current.
            SpawnedItems = SpawnUITreatItems();
        }

        private Dictionary<HorseAttributeType, GameObject> SpawnUITreatItems()
        {
            var returnValue = new Dictionary<HorseAttributeType, GameObject>();
            // Existing treat tiles are cleared first, so enabling the menu again does not
            // duplicate tiles.
            layoutGroup.ClearItems<UIMinigameTreatDragDropItem2D>(false);

            // The player's owned items with a horse attribute, matched below to database entries
            // by settings id.
            var itemList = LocalPlayer.Instance.FindAllItems((e) => { return HasHorseAttributeComponent(e.ItemSettings); });

            AbstractGenericObjectDatabase<ItemSettings> database;
            RuntimeDatabaseManager.TryGetDatabase<ItemSettings>(out database);

            var databaseList = database.FindAll((e) => { return HasHorseAttributeComponent(e as ItemSettings); });

            // Iterates the database, not the inventory, so treats the player does not own still
            // get a tile.
            for (var i = 0; i < databaseList.Count; i++)
            {
                var databaseItem = databaseList[i];
                var instance = GameObjectPool.Instantiate(treatItemPrefab, layoutGroup.transform);
                instance.SetActive(true);
                var itemScript = instance.GetComponent<UIMinigameTreatDragDropItem2D>();
                // The first inventory record with this settings id wins. An owned treat is bound
                // to its record, and an unowned one shows only its settings.
                var item = itemList.Find(e => e.ItemSettingsId == databaseItem.Id);

                if (item != null)
                {
                    itemScript.UpdateData(item);
                }
                else
                {
                    itemScript.UpdateData(databaseItem as ItemSettings);
                }

                // Dictionary.Add throws if two treat items share an attribute type, so each
                // attribute type must belong to only one treat item. For example, two items both
                // tagged with the same attribute would make the second Add fail.
                returnValue.Add((databaseItem as ItemSettings).GetComponent<HorseAttributeComponent>().AttributeType, instance);
            }

            return returnValue;
        }

        private bool HasHorseAttributeComponent(ItemSettings e)
        {
            return e.GetComponent<HorseAttributeComponent>() != null;
        }

        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            // Escape triggers the back button's click path with a null sender.
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        #region Event Functions
        private void HandleBackButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.CancelMinigame();
            }
        }

        private void HandleHorseFileButtonClickEvent(GameObject go)
        {
            // Assumes the minigame target is a HorseController, as OnEnable does.
            HorseController horseController = MinigameRuntimeManager.Current.Target as HorseController;

            MonoBehaviourSingleton<UIHorseFileDialog>.Instance.Show(horseController.HorseRecord);
        }
        #endregion Event Functions
    }

    #endregion Menu
}
