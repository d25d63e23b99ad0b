/*
 * Besides an empty awake hook, holds a static prompt that asks the player to review the app. It
 * keeps showing a three-button message box on each call until the player picks Yes or No, which is
 * recorded in the "Review.Done" preference.
 */
using HorseHotel.UI.Dialogs;
using elbeRo.Debugging.Logging;
using elbeRo.Platform;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.Platform.PushNotifications
{
	/// <summary>
	/// Push Notification Manager.
	/// </summary>
	[AddComponentMenu("HorseHotel/Platform/PushNotifications/PushNotificationManager")]
	public sealed class PushNotificationManager : MonoBehaviourSingleton<PushNotificationManager>
	{
		#region MonoBehaviourSingleton implementation
		/// <summary>
		/// Called when awake.
		/// </summary>
		protected override void OnAwake()
        {
            base.OnAwake();
		}
		#endregion

        public static void ReviewRequest()
        {
            // Once Yes or No has set the flag to true, later calls do nothing. Later stores
            // nothing, so the prompt appears again on the next call.
            if (!PlayerPrefsManager.GetBool("Review.Done"))
            {
                var yes = new UIMessageBoxDialog.ButtonCallback(
                        "ReviewWindow.Yes",
                        () =>
                        {
                            string bundleIdentifier = RuntimePlayerSettings.BundleIdentifier;
                            // Opens this app's store page through a market URI built from the
                            // bundle identifier. The flag is set only after the URL has been
                            // opened.
                            Application.OpenURL(string.Format("market://details?id={0}", bundleIdentifier));
                            PlayerPrefsManager.SetBool("Review.Done", true);

                        }
                    );

                var later = new UIMessageBoxDialog.ButtonCallback("ReviewWindow.Later", () => { });
                var no = new UIMessageBoxDialog.ButtonCallback(
                        "ReviewWindow.No",
                        delegate
                        {
                            PlayerPrefsManager.SetBool("Review.Done", true);
                        }
                    );

                // The callbacks are passed in the order no, later, yes.
                MonoBehaviourSingleton<UIMessageBoxDialog>.Instance.Show(
                    "ReviewWindow.Title",
                    "ReviewWindow.Message",
                    no,
                    later,
                    yes
                    );
            }
        }
	}
}
