/*
 * Draws the "Ads" debug console tab with three buttons that drive IronSourceManager: validate the
 * integration, show a rewarded video, and preload then show an interstitial.
 */
using elbeRo.Debugging.Console;
using elbeRo.Localization;
using elbeRo.Platform.Social.Achievements;
using UnityEngine;

using HorseHotel.Platform.Ads;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Horses;
using HorseHotel.Platform.Social.Achievements;
using elbeRo.Singleton;

namespace HorseHotel.Debugging
{
    public class AdsConsole : AbstractConsole
    {
        public override string Name
        {
            get { return "Ads"; }
        }

        public override void OnGUI()
        {
            if (GUILayout.Button("Validate Supersonic Integration"))
            {
                IronSourceManager.Instance.ValidateIntegration();
            }
            // The label is rebuilt every frame, so it tracks whether a rewarded video is currently
            // available.
            if (GUILayout.Button("Show rewarded Video " + (IronSourceManager.Instance.RewardedVideoAvailable ? "available" : "unavailable")))
            {
                // Both callbacks are null, so the outcome of the video is not handled here.
                IronSourceManager.Instance.ShowRewardedVideo(null, null);
            }
            if (GUILayout.Button("Preload and Show Interstitial"))
            {
                // The preload-and-show routine runs as a coroutine on the "DefaultInterstitial"
                // placement, and its callback only logs whether it succeeded.
                elbeRo.General.Coroutine.Create(IronSourceManager.Instance.PreloadAndShowInterstitial("DefaultInterstitial", (bool success) =>
                {
                    Debug.Log("Success " + success);
                }, 0));
            }
        }
    }
}
