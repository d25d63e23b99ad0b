/*
 * Drives the start screen by wiring its buttons to handlers, keeping the store connection alive
 * while enabled and setting up the cross-promotion overlay. Play covers the screen with the
 * shutter mask and, while the screen is covered, swaps this menu for the HUD and loads the local
 * player. The shop and achievements buttons check connection or sign-in state first. Without it,
 * they show a retry message box or sign in and then show the achievements. A reachability listener
 * is added in OnEnable and removed in OnDisable, and it retries the store connection whenever
 * reachability changes. The back key sends the app to the background instead of quitting, unless a
 * blocking dialog or the cross-promotion view is up.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Singleton;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;
using elbeRo.Localization;
using elbeRo.Debugging;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Platform.Social.Achievements;
using HorseHotel.Platform.Social.Achievements;
using HorseHotel.UI.Dialogs;
using HorseHotel.UI.Dialogs.IAP;

using HorseHotel.Platform.IAP;
using elbeRo.General;
using HorseHotel.GameLogic.Player;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using CrossPromo;

namespace HorseHotel.UI.Menus.MainMenu
{
	/// <summary>
	/// Singleton menu; Awake, OnEnable and HandleEscapeEvent each call the base menu's version
	/// before their own steps.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Menus/MainMenu/UIMainMenu")]
	public class UIMainMenu : AbstractMenuSingleton<UIMainMenu>
	{
		#region Attributes
		[SerializeField]
		[VerifyNotNull]
		[Header("Buttons")]
		GameObject playButton;
		[SerializeField]
		[VerifyNotNull]
		GameObject optionsButton;

		[SerializeField]
		[VerifyNotNull]
		GameObject achievementsButton;
		[SerializeField]
		[VerifyNotNull]
		GameObject shopButton;
		[SerializeField]
		[VerifyNotNull]
		GameObject moreGameButton;


		/// <summary>
		/// Image on the achievements button; Awake and the authentication handler both assign its
		/// sprite.
		/// </summary>
		[SerializeField]
		[VerifyNotNull]
		[Header("Achievements")]
		Image achievementsButtonIcon;
		[SerializeField]
		[VerifyNotNull]
		[Preview(typeof(Sprite))]
		Sprite gameServicesIcon;
		[SerializeField]
		[VerifyNotNull]
		[Preview(typeof(Sprite))]
		Sprite gameCenterIcon;
		[SerializeField]
		[VerifyNotNull]
		[Preview(typeof(Sprite))]
		Sprite gameCircleIcon;
		[SerializeField]
		[VerifyNotNull]
		[Preview(typeof(Sprite))]
		Sprite defaultAchievementsIcon;

		[SerializeField]
		[VerifyNotNull]
		[Header("CrossPromo")]
		Font fontNormal;
		[SerializeField]
		[VerifyNotNull]
		Font fontBold;
		[SerializeField]
		[VerifyNotNull]
		Font fontCounter;
		/// <summary>
		/// Passed to the cross-promotion options as the id, together with the Android platform
		/// setting.
		/// </summary>
		[SerializeField]
		string googleID;
		[SerializeField]
		string iosID;
		[SerializeField]
		string amazonID;
		/// <summary>
		/// Both URLs go straight into the cross-promotion options, for opening the page in a
		/// browser or in the app.
		/// </summary>
		[SerializeField]
		string facebookURLBrowser;
		[SerializeField]
		string facebookURLApp;
		#endregion

		#region Initialization

		protected override void Awake()
		{
			base.Awake();

			// Register Events
			UGUIEventListener.Get(playButton).onPointerClick += this.HandlePlayButtonClickEvent;
			UGUIEventListener.Get(optionsButton).onPointerClick += this.HandleOptionsButtonClickEvent;
			UGUIEventListener.Get(shopButton).onPointerClick += this.HandleShopButtonClickEvent;

			UGUIEventListener.Get(achievementsButton).onPointerClick += this.HandleAchievementsButtonClickEvent;
			UGUIEventListener.Get(moreGameButton).onPointerClick += this.HandleMoreGamesButtonClickEvent;
		

			// Achievement Authentication
			AchievementsManager.OnAuthenticated += this.HandleAchievementsAuthenticationEvent;
			// The icon is set before the sign-in state is checked.
			achievementsButtonIcon.ApplySprite(gameServicesIcon, true);
			
		
			// A handler subscribed just now would miss an authentication that already happened, so
			// an existing sign-in is handled at once.
			if (AchievementsManager.Instance.IsAuthenticated) HandleAchievementsAuthenticationEvent();
			
			// Runs once per instance from Awake, after the click handlers are registered.
			InitCrossPromo();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			
			// Paired with the RemoveListener in OnDisable, so the connection is retried only while
			// this menu is enabled.
			EventSystem.Instance.AddListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
			if (!IAPManager.Instance.IsConnected)
			{
				// Dialogs are off only for this quiet attempt when the menu opens. They are
				// switched back on right after the call returns, so later TryConnect calls, such
				// as the shop's retry, show them.
				IAPManager.Instance.ShowConnectingDialogs = false;
				IAPManager.Instance.TryConnect();
				IAPManager.Instance.ShowConnectingDialogs = true;
			}
		}
		private void OnDisable()
		{
			EventSystem.Instance.RemoveListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
		}
		
		#endregion
		#region Input
		protected override void HandleEscapeEvent()
		{
			base.HandleEscapeEvent();

			// Check: Don't trigger Backbutton if any Blocking Dialog is active or Crosspromo visible
			if (MenuManager.Instance.IsAnyBlockingDialogActive || CrossPromo.CrossPromo.IsVisible) return;



			Debug.Log("Suspending Application (Android Back Button)");

			// suspend the app (send it to the background) on android devices, rather than ending the app
			if (!Application.isEditor)
			{
				// Skipped in the editor, because these calls reach the running Android activity
				// through the Java bridge. The using blocks dispose both Java references.
				using (AndroidJavaClass  unityClass       = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject unityActivity    = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					bool              backButtonWorked = unityActivity.Call<bool>("moveTaskToBack", true);
				}
			}
		}

		#endregion
		#region Private Callbacks

		#region Buttons
		private void HandlePlayButtonClickEvent(GameObject button)
		{
			Platform.Tracking.LogStartscreenButtonEvent(button.name);
			// Taps are blocked first so the transition cannot start twice. Interaction is not
			// restored here, because the menu is deactivated inside the callback.
			this.SetInteractable(false);

			// fade to mask, hide main menu, show HUD, un-fade --- all while the screen is completely covered
			UIShutterMask.Instance.Show(null, () =>
			{
				// Deactivated immediately rather than animated, because the mask already hides the
				// screen at this point.
				MenuManager.Instance.DeactivateMenuImmediately("MainMenu");

				MenuManager.Instance.ActivateMenu("HUD");

				// THIS IS THE KILLER FRAME!!! --- adding it anywhere else (i.e. earlier) still causes the flicker
				UIShutterMask.Instance.Hide();

				// Player data is loaded after the HUD is activated and the hide has been started.
				LocalPlayer.Instance.Load();
			},true);
		}

		private void HandleOptionsButtonClickEvent(GameObject go)
		{
			Platform.Tracking.LogStartscreenButtonEvent(go.name);
			UIOptionsDialog.Instance.Show();
		}
		#region shop button

		private void HandleShopButtonClickEvent(GameObject go)
		{
			Platform.Tracking.LogStartscreenButtonEvent(go.name);
			bool noInternet = Application.internetReachability == NetworkReachability.NotReachable;

			// && binds tighter than ||, so the editor always opens the store. On a device, being
			// connected but NotReachable falls through to the message box.
			if (IAPManager.Instance.IsConnected && !noInternet || Application.isEditor)
			{
				IAPShopDialog.Instance.Show();
			}
			else
			{
				// Single-button box whose callback retries the store connection.
				UIMessageBoxYesNoDialog.Instance.Show(
					"NoConnection.TitleIAP",
					"NoConnection.Message",
					UIMessageBoxYesNoDialog.MessageBoxButtons.Yes,
					() => { IAPManager.Instance.TryConnect(); }
				);
			}
		}
		#endregion
		#region Achievements Button
		private void HandleAchievementsButtonClickEvent(GameObject button)
		{
			Platform.Tracking.LogStartscreenButtonEvent(button.name);
			if (AchievementsManager.Instance.IsAuthenticated)
			{
				AchievementsManager.Instance.ShowDefaultAchievementsOverlay();
			}
			else
			{
				// Not signed in: Initialize signs in first. On success, pending achievements are
				// processed and all are rechecked before the overlay shows. On failure, nothing is
				// shown.
				AchievementsManager.Instance.Initialize(delegate(bool success)
				{
					if (success)
					{
						AchievementsManager.Instance.CheckPendingAchievements();
						AchievementsManager.Instance.CheckAllAchievements(false);
						AchievementsManager.Instance.ShowDefaultAchievementsOverlay();
					}
				});
			}
		}
		#endregion

		#region More Games Button
		private void HandleMoreGamesButtonClickEvent(GameObject button)
		{
			Platform.Tracking.LogStartscreenButtonEvent(button.name);
			CrossPromo.CrossPromo.SetState(CrossPromo.State.MoreGames);
		}
		#endregion

		#region Achievement Authentication
		private void HandleNetworkReachabilityEvent(NetworkReachabilityEvent ev)
		{
			// Any reachability change, whether gained or lost, triggers a retry, but only while
			// the store is disconnected.
			if (!IAPManager.Instance.IsConnected)
			{
				IAPManager.Instance.TryConnect();
			}
		}
		#endregion

		#region Achievements
		private void HandleAchievementsAuthenticationEvent()
		{
			achievementsButtonIcon.ApplySprite(gameServicesIcon, true);
		}
		#endregion
		#endregion
		private void InitCrossPromo()
		{
			// Language and all texts come from localizer keys. refreshInterval is 5 * 60 = 300.
			// The full view sorts at canvas order 2 and the standard view at 0. The save file sits
			// under persistentDataPath, which persists between runs.
			CrossPromo.CrossPromo.Init(new Options
			{
				platform = CrossPromo.PlatformID.Android,
				id = googleID,
				language = Localizer.Get("CultureInfo"),
				parentalMode = false,
				textStartButton = Localizer.Get("MoreGames"),
				textTitleBanner = Localizer.Get("MoreGames.Headline"),
				textParentPopup = Localizer.Get("ParentalGate.Text"),
				textParentButton = Localizer.Get("ParentalGate.Continue"),
				fontStartButton = fontBold,
				fontStartButtonCounter = fontCounter,
				fontParentPopup = fontNormal,
				fontParentButton = fontNormal,
				fontParentCounter = fontCounter,
				fontTitleBanner = fontBold,
				setCanvasOrder = true,
				canvasOrderFull = 2,
				canvasOrderStandard = 0,
				refreshInterval = 5 * 60,
				urlFacebookBrowser = facebookURLBrowser,
				urlFacebookApp = facebookURLApp,
				pathSaveFile = Application.persistentDataPath + "/crosspromo.sav"
			});
			// The overlay starts in Notification state; the more-games button later switches it to
			// MoreGames.
			CrossPromo.CrossPromo.SetState(CrossPromo.State.Notification);
		}

		#endregion
	}
}
