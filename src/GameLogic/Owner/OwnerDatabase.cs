/*
 * A runtime database of owner settings assets, queried by MissionSettings to pick random owners.
 */
using elbeRo.Database;
using elbeRo.General;

namespace HorseHotel.GameLogic.Owner
{
    public sealed class OwnerDatabase : AbstractGenericObjectDatabase<OwnerSettings>
    {
    }
}
