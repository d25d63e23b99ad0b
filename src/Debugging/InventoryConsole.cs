/*
 * Draws a two-column IMGUI debug panel for the player's items. The left column lists each held
 * item with add, remove and remove-all buttons. The right column lists every item setting from the
 * runtime database, and a click adds one of that item to the player. OnGUI rebuilds the whole
 * layout on each call, and only the two scroll positions and the sorted item cache persist between
 * calls. Changes go through LocalPlayer.Instance, while the rows shown come from the live record
 * when the player is initialized and from a freshly loaded record otherwise.
 */
using UnityEngine;
using System.Linq;
using elbeRo.Debugging.Console;
using elbeRo.Localization;
using elbeRo.Database;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Items;
using HorseHotel.Database;

namespace HorseHotel.Debugging
{
    public class InventoryConsole : AbstractConsole
    {
        public override string Name
        {
            get
            {
                return "Inventory";
            }
        }

        /// <summary>
        /// Kept across OnGUI calls so each column's scroll offset survives the per-call rebuild.
        /// </summary>
        private Vector2 inventoryScrollPosition;
        private Vector2 itemListScrollPosition;

        /// <summary>
        /// Built once on first draw, sorted by display name and kept for the life of this console;
        /// allItemContents holds the matching labels at the same indices, so one grid index selects
        /// from both arrays.
        /// </summary>
        private ItemSettings[] allItems;
        private GUIContent[] allItemContents;

        public override void OnGUI()
        {
            var record = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

            // Nothing is drawn when the record test fails.
            if (record)
            {
                ItemRuntimeDatabase inventory = record.Items;

                using (new GUILayout.HorizontalScope())
                {
                    using (new GUILayout.VerticalScope("box"))
                    {
                        GUILayout.Label("Inventory");

                        inventoryScrollPosition = GUILayout.BeginScrollView(inventoryScrollPosition, false, true, GUILayout.Width(500));

                        // The loop walks an array copy, so adds and removes made by the buttons
                        // during this pass do not alter the sequence being iterated.
                        var records = inventory.ToArray();

                        foreach (var item in records)
                        {
                            using (new GUILayout.HorizontalScope())
                            {
                                if (GUILayout.Button("+", GUILayout.Width(24f)))
                                {
                                    // Adds a fresh record built from the item's settings rather
                                    // than passing the listed record itself.
                                    LocalPlayer.Instance.AddItem(new ItemRecord(item.ItemSettings));
                                }

                                // Greys out the minus button at a count of zero; setting it back
                                // to true afterwards keeps the label and the remove-all button
                                // enabled.
                                GUI.enabled = item.Count > 0;
                                if (GUILayout.Button("-", GUILayout.Width(24f)))
                                {
                                    LocalPlayer.Instance.RemoveItem(new ItemRecord(item.ItemSettings));
                                }
                                GUI.enabled = true;

                                // Shows the localized text when the name is a known localization
                                // ID and the raw name otherwise, prefixed by the count, e.g. '3x '
                                // followed by the name.
                                GUILayout.Label(string.Format("{0}x {1}", item.Count, Localizer.ContainsLocaID(item.ItemSettings.Name) ? Localizer.Get(item.ItemSettings.Name) : item.ItemSettings.Name));

                                if (GUILayout.Button("x", GUILayout.Width(24f)))
                                {
                                    // Removes one at a time until the count reaches zero, so a
                                    // stack of 3 takes three RemoveItem calls.
                                    while (item.Count > 0)
                                    {
                                        LocalPlayer.Instance.RemoveItem(item);
                                    }
                                }
                            }
                        }

                        GUILayout.EndScrollView();
                    }
                    using (new GUILayout.VerticalScope("box"))
                    {
                        GUILayout.Label("All Items");
                        itemListScrollPosition = GUILayout.BeginScrollView(itemListScrollPosition, false, true);

                        AbstractGenericObjectDatabase<ItemSettings> settings;
                        if (RuntimeDatabaseManager.TryGetDatabase<ItemSettings>(out settings))
                        {
                            if (allItems == null)
                            {
                                // Sort key and label use the same fallback as the inventory rows:
                                // localized text if the name is a localization ID, the raw name
                                // otherwise.
                                allItems = settings.OrderBy(item => Localizer.ContainsLocaID(item.Name) ? Localizer.Get(item.Name) : item.Name).ToArray();
                                allItemContents = allItems.Select(item => new GUIContent(Localizer.ContainsLocaID(item.Name) ? Localizer.Get(item.Name) : item.Name)).ToArray();
                            }

                            // Passing -1 highlights no cell; the call returns the clicked index
                            // only during the click and -1 otherwise, so each click adds one item
                            // record.
                            var selectedIndex = GUILayout.SelectionGrid(-1, allItemContents, 2);

                            if (selectedIndex >= 0)
                            {
                                LocalPlayer.Instance.AddItem(new ItemRecord(allItems[selectedIndex]));
                            }
                        }

                        GUILayout.EndScrollView();
                    }
                }

                // Placed below both columns, this button acts through LocalPlayer.Instance.Record
                // rather than through the record drawn above.
                if (GUILayout.Button("Clear Inventory"))
                {
                    LocalPlayer.Instance.Record.ClearInventory();
                }

            }
        }
    }
}
