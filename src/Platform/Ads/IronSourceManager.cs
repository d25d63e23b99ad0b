using System;
using System.Collections;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.Platform.Ads
{
	/// <summary>
	/// IronSource manager: rewarded videos and interstitials through the ironSource SDK.
	/// </summary>
	[AddComponentMenu("HorseHotel/Platform/Ads/IronSourceManager")]
	public sealed class IronSourceManager : MonoBehaviourSingleton<IronSourceManager>
	{
		#region Serialized Properties
		/// <summary>
		/// The app key of the ironSource account.
		/// </summary>
		[SerializeField]
		private string appKey;
		#endregion

		#region Public Events
		/// <summary>
		/// Subscribe to be notified when a rewarded video becomes available or unavailable.
		/// </summary>
		public event Action<bool> OnRewardedVideoAvailabilityChanged;
		#endregion

		#region Private Fields
		private Action<bool> rewardedVideoCallback;
		private bool rewardedVideoRewarded;

		private bool interstitialFinished;
		private bool interstitialShown;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets whether a rewarded video is ready to be shown.
		/// </summary>
		public bool RewardedVideoAvailable
		{
			get { return IronSource.Agent.isRewardedVideoAvailable(); }
		}

		/// <summary>
		/// Gets whether an interstitial is loaded and ready to be shown.
		/// </summary>
		public bool InterstitialAvailable
		{
			get { return IronSource.Agent.isInterstitialReady(); }
		}

		/// <summary>
		/// Gets whether an interstitial is being loaded.
		/// </summary>
		public bool IsPreloadingInterstitial { get; private set; }
		#endregion

		#region MonoBehaviourSingleton implementation
		/// <summary>
		/// Called when awake.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();

			IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += HandleRewardedVideoAvailabilityChangedEvent;
			IronSourceEvents.onRewardedVideoAdRewardedEvent += HandleRewardedVideoAdRewardedEvent;
			IronSourceEvents.onRewardedVideoAdShowFailedEvent += HandleRewardedVideoAdShowFailedEvent;
			IronSourceEvents.onRewardedVideoAdClosedEvent += HandleRewardedVideoAdClosedEvent;
			IronSourceEvents.onInterstitialAdReadyEvent += HandleInterstitialAdReadyEvent;
			IronSourceEvents.onInterstitialAdLoadFailedEvent += HandleInterstitialAdLoadFailedEvent;
			IronSourceEvents.onInterstitialAdShowFailedEvent += HandleInterstitialAdShowFailedEvent;
			IronSourceEvents.onInterstitialAdClosedEvent += HandleInterstitialAdClosedEvent;

			IronSource.Agent.init(appKey);
		}

		protected override void OnDestroy()
		{
			IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= HandleRewardedVideoAvailabilityChangedEvent;
			IronSourceEvents.onRewardedVideoAdRewardedEvent -= HandleRewardedVideoAdRewardedEvent;
			IronSourceEvents.onRewardedVideoAdShowFailedEvent -= HandleRewardedVideoAdShowFailedEvent;
			IronSourceEvents.onRewardedVideoAdClosedEvent -= HandleRewardedVideoAdClosedEvent;
			IronSourceEvents.onInterstitialAdReadyEvent -= HandleInterstitialAdReadyEvent;
			IronSourceEvents.onInterstitialAdLoadFailedEvent -= HandleInterstitialAdLoadFailedEvent;
			IronSourceEvents.onInterstitialAdShowFailedEvent -= HandleInterstitialAdShowFailedEvent;
			IronSourceEvents.onInterstitialAdClosedEvent -= HandleInterstitialAdClosedEvent;

			base.OnDestroy();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Lets the SDK check its integration and log the result.
		/// </summary>
		public void ValidateIntegration()
		{
			IronSource.Agent.validateIntegration();
		}

		/// <summary>
		/// Shows a rewarded video. The callback gets true once the video was watched to its reward,
		/// and false when it could not be shown or was closed early.
		/// </summary>
		public void ShowRewardedVideo(string placement, Action<bool> callback)
		{
			this.rewardedVideoCallback = callback;
			this.rewardedVideoRewarded = false;

			IronSource.Agent.showRewardedVideo(placement);
		}

		/// <summary>
		/// Starts loading an interstitial unless one is loaded or loading.
		/// </summary>
		public void PreloadInterstitial()
		{
			if (InterstitialAvailable || IsPreloadingInterstitial)
			{
				return;
			}

			IsPreloadingInterstitial = true;
			IronSource.Agent.loadInterstitial();
		}

		/// <summary>
		/// Run as a coroutine: loads an interstitial if needed, waits delay seconds (real time),
		/// then shows it if it is ready. The callback gets whether an interstitial was shown.
		/// </summary>
		public IEnumerator PreloadAndShowInterstitial(string placement = "DefaultInterstitial", Action<bool> callback = null, float delay = 0f)
		{
			PreloadInterstitial();

			float waited = 0f;
			while (waited < delay)
			{
				yield return null;
				waited += Time.unscaledDeltaTime;
			}

			bool shown = false;

			if (InterstitialAvailable)
			{
				this.interstitialFinished = false;
				this.interstitialShown = false;

				IronSource.Agent.showInterstitial(placement);

				while (!this.interstitialFinished)
				{
					yield return null;
				}

				shown = this.interstitialShown;
			}

			if (callback != null)
			{
				callback(shown);
			}
		}
		#endregion

		#region Private Methods
		private void FinishRewardedVideo(bool rewarded)
		{
			Action<bool> callback = this.rewardedVideoCallback;
			this.rewardedVideoCallback = null;
			this.rewardedVideoRewarded = false;

			if (callback != null)
			{
				callback(rewarded);
			}
		}
		#endregion

		#region SDK Event Handling
		private void HandleRewardedVideoAvailabilityChangedEvent(bool available)
		{
			if (OnRewardedVideoAvailabilityChanged != null)
			{
				OnRewardedVideoAvailabilityChanged(available);
			}
		}

		private void HandleRewardedVideoAdRewardedEvent(IronSourcePlacement placement)
		{
			this.rewardedVideoRewarded = true;
		}

		private void HandleRewardedVideoAdShowFailedEvent(IronSourceError error)
		{
			Debug.Log("IronSourceManager: rewarded video not shown: " + error.getDescription());
			FinishRewardedVideo(false);
		}

		private void HandleRewardedVideoAdClosedEvent()
		{
			FinishRewardedVideo(this.rewardedVideoRewarded);
		}

		private void HandleInterstitialAdReadyEvent()
		{
			IsPreloadingInterstitial = false;
		}

		private void HandleInterstitialAdLoadFailedEvent(IronSourceError error)
		{
			Debug.Log("IronSourceManager: interstitial not loaded: " + error.getDescription());
			IsPreloadingInterstitial = false;
		}

		private void HandleInterstitialAdShowFailedEvent(IronSourceError error)
		{
			Debug.Log("IronSourceManager: interstitial not shown: " + error.getDescription());
			this.interstitialFinished = true;
		}

		private void HandleInterstitialAdClosedEvent()
		{
			this.interstitialShown = true;
			this.interstitialFinished = true;
		}
		#endregion
	}
}
