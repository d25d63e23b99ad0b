using elbeRo;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using UnityEngine;
using elbeRo.Audio;

namespace HorseHotel.Platform.PushNotifications
{
	/// <summary>
	/// Push notification settings.
	/// </summary>
	public sealed class PushNotificationSettings : IdAsset
	{
		#region Serialized Properties
		/// <summary>
		/// Displayed title.
		/// </summary>
		[SerializeField] [LocalizedString] [HideInInspector]
		private string title;

		/// <summary>
		/// Displayed message.
		/// </summary>
		[SerializeField] [LocalizedString] [HideInInspector]
		private string message;

		/// <summary>
		/// The time span in seconds.
		/// </summary>
		[SerializeField] [TimeSpan]
		private float time;

		/// <summary>
		/// Should this notifacation be repeating?
		/// </summary>
		[SerializeField]
		private bool repeating;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the time span converted from seconds.
		/// </summary>
		/// <value>The time span.</value>
		public System.TimeSpan TimeSpan
		{
			// The serialized value is seconds; for example 86400 gives a span of one day.
			get { return System.TimeSpan.FromSeconds(time); }
		}

		/// <summary>
		/// Gets the notification title.
		/// </summary>
		/// <value>The notification title.</value>
		public string Title
		{
			get { return title;  }
		}

		/// <summary>
		/// Gets the notification message.
		/// </summary>
		/// <value>The notification message.</value>
		public string Message
		{
			// Reads through Message1, which wraps the same field, so both return the same text.
			get { return Message1; }
		}

		/// <summary>
		/// Gets whether this notification is repeating automatically.
		/// </summary>
		/// <value><c>true</c> if repeating; otherwise, <c>false</c>.</value>
		public bool Repeating { get { return repeating; } }

        /// <summary>
        /// A settable accessor for the serialized message; Message is the read-only view of the
        /// same value.
        /// </summary>
        public string Message1 {
			get {
				return message;
			}
			set {
				message = value;
			}
		}

        
		#endregion
	}
}
