/*
 * Database of ItemSettings assets; all of its lookup behaviour is inherited from the generic base
 * database.
 */
using HorseHotel.GameLogic.Items;

using elbeRo.Database;
using elbeRo.Debugging;
using elbeRo.General;
using elbeRo.Localization;

namespace HorseHotel.GameLogic.Items
{
    public sealed class ItemDatabase : AbstractGenericObjectDatabase<ItemSettings>
    {
    }
}
