/*
 * Draws the "Hotel" debug console tab. Once the local player is initialized, it shows a single
 * button that calls TryCycleDay to advance the hotel day at once.
 */
using elbeRo.Debugging.Console;
using elbeRo.Localization;
using elbeRo.Singleton;

using UnityEngine;
using HorseHotel.GameLogic.Tutorial;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.Quests;
using HorseHotel.GameLogic.World.Paddock;
using HorseHotel.GameLogic.World;

namespace HorseHotel.Debugging
{
    public class HotelConsole : AbstractConsole
    {
        public override string Name
        {
            get { return "Hotel"; }
        }

        public override void OnGUI()
        {
            if (LocalPlayer.Instance.IsInitialized)
            {
                if (GUILayout.Button("Force Cycle Day"))
                {
                    LocalPlayer.Instance.TryCycleDay();
                }
            }
        }
    }
}
