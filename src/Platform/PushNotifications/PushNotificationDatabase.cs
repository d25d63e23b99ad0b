using elbeRo.Database;
using UnityEngine;

namespace HorseHotel.Platform.PushNotifications
{
	/// <summary>
	/// Push notification database.
	/// </summary>
	public sealed class PushNotificationDatabase : AbstractGenericObjectDatabase<PushNotificationSettings>
	{
	
	}
}
