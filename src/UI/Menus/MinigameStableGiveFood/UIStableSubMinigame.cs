/*
 * Concrete component for the stable sub-minigame menus. All of its behaviour comes from
 * AbstractUIStableSubMinigame.
 */
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.UI.Menus.MinigameStable;
using UnityEngine;

namespace HorseHotel.UI.Menus.MinigameStableGiveFood
{
    #region Menu

    [AddComponentMenu("HorseHotel/UI/Menus/MinigameStable/UI: MinigameStable Sub Menu")]
    public class UIStableSubMinigame : AbstractUIStableSubMinigame
    {

    }

    #endregion Menu
}
