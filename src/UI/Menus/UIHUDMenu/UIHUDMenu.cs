/*
 * Runs the in-game HUD, with buttons for cycling the day, returning home, opening the store and
 * the daily spin. It also keeps pooled per-horse exclamation markers under one container. Markers
 * are tracked in spawnedEffects keyed by horse record. Spawning skips horses already present or
 * with all attributes maxed, and removal tweens a marker out before its callback drops the entry.
 * Deactivation and the day cycle first tween out every marker and wait until the dictionary is
 * empty, then continue. Each frame, Update compares the player's next spin time with the current
 * time to show either the countdown or the spin-ready effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HorseHotel.Camera;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.UI.Dialogs;
using UnityEngine;
using elbeRo.Input;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using UnityEngine.SceneManagement;
using HorseHotel.GameLogic.Player;
using Player = HorseHotel.GameLogic.Player;
using HorseHotel.UI.Menus.MainMenu;
using HorseHotel.Platform;
using HorseHotel.Platform.IAP;
using elbeRo.Platform;
using elbeRo.Singleton;
using elbeRo.UI.Window;
using elbeRo.Pooling;
using elbeRo.Extensions;
using elbeRo.AssetVerifier.Attributes;
using HorseHotel.Platform.Social.Achievements;
using HorseHotel.UI.Dialogs.IAP;

using UnityEngine.UI;
using Coroutine = elbeRo.General.Coroutine;

namespace HorseHotel.UI.Menus.UIHUDMenu
{
	/// <summary>
	/// The HUD Menu of the game.
	/// Displays the Buttons for various features of the game
	/// i.e. Show Player Information, Show Minigames, Open Shop, ...
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Menus/UIHUDMenu")]
	public sealed class UIHUDMenu : AbstractPlayerMenu<UIHUDMenu>
	{	
		#region Inspector Attributes

		[Header("Buttons")]
		[SerializeField]
		[VerifyNotNull]
		private GameObject cycleDayButton;

		[SerializeField]
		[VerifyNotNull]
		private GameObject homeButton;

		[SerializeField]
		[VerifyNotNull]
		private GameObject shopButton;

	  [Header("Daily Spin")] 
		[SerializeField]
		[VerifyNotNull]
		private GameObject dailySpinButton;
   
		[SerializeField]
		[VerifyNotNull]
		private Text dailySpinTimerText;

		[SerializeField]
		[VerifyNotNull]
		private GameObject clock;

	  [SerializeField]
	  [VerifyNotNull]
	  private GameObject dailySpinEffect;

		[SerializeField]
		[Header("Exclamation Signifier")]
		[VerifyNotNull]
		private GameObject exclamationSignifierContainer;
		#endregion

		#region Private Attributes

		/// <summary>
		/// One marker per horse. An entry leaves only when its tween-out callback runs, and
		/// TweenOutSignifiers waits on that.
		/// </summary>
		private Dictionary<HorseRecord, GameObject> spawnedEffects = new Dictionary<HorseRecord, GameObject>();

		#endregion

		#region Initialization

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			
			// Register Events
			UGUIEventListener.Get(cycleDayButton).onPointerClick += this.HandleCycleDayButtonClickEvent;
			UGUIEventListener.Get(homeButton).onPointerClick += this.HandleHomeButtonClickEvent;
			UGUIEventListener.Get(shopButton).onPointerClick += this.HandleShopButtonClickEvent;
		   
			UGUIEventListener.Get(dailySpinButton).onPointerClick += this.HandleSpinWheelButtonClickEvent;
		
			// Markers are refreshed each time the menu finishes activating.
			OnActivationCompleted += this.UpdateExclamationPointSignifiers;		
		}

		protected override void OnEnable()
		{
			base.OnEnable();				
		}
		#endregion

		#region Deinitialization

		public override void Deactivate(Action onComplete = null)
		{           
			// Base deactivation is deferred until every marker has tweened out and left the
			// dictionary.
			Coroutine.Create(TweenOutSignifiers(() => base.Deactivate(onComplete)));
		}

		#endregion

		#region Update

		/// <summary>
		/// Raises the gui event.
		/// </summary>
		protected override void Update()
		{
			base.Update();

			// The result is negative once NextSpinTime has passed.
			TimeSpan remainingTime = Player.LocalPlayer.Instance.Record.NextSpinTime - DateTime.Now;

			// The clock shows while any time remains; once it hides, the spin effect shows instead
			// and the spin button takes a tap.
			clock.gameObject.SetActive(remainingTime.TotalSeconds > 0);
		  dailySpinEffect.SetActive(!clock.gameObject.activeSelf);
			// The text is written only while it is visible.
			if (dailySpinTimerText.gameObject.activeInHierarchy) dailySpinTimerText.text = remainingTime.ToDynamicTimeString();
		}

		#endregion

		#region Private Callbacks

		#region Exclamation Point
		/// <summary>
		/// Starts a tween-out on each marker, then polls at the end of each frame until the
		/// callbacks have emptied the dictionary. With no markers, onComplete runs without waiting
		/// a frame.
		/// </summary>
		private IEnumerator TweenOutSignifiers(Action onComplete)
		{
			foreach (KeyValuePair<HorseRecord, GameObject> spawnedEffect in spawnedEffects)
			{
				spawnedEffect.Value.GetComponent<UIExclamationPointSignifier>().TweenOutAndReturnToPool(spawnedEffect.Value, 
				() =>
				{
					spawnedEffects.Remove(spawnedEffect.Key);
				});
			}
			
			while (spawnedEffects.Count > 0) yield return new WaitForEndOfFrame();

			onComplete();
		}
		
		/// <summary>
		/// Hides or shows each marker's first child Image; entries stay in the dictionary.
		/// </summary>
		public void ToggleExclamationSignifier(bool show)
		{
			if (spawnedEffects == null) return;

			foreach (KeyValuePair<HorseRecord, GameObject> effect in spawnedEffects)
			{
				effect.Value.GetComponentInChildren<Image>().enabled = show;
			} 
		}

		public void SpawnExclamationPointSignifier(HorseRecord horse)
		{
			// Requires an initialized player with at least one active horse. The marker comes from
			// the pool, is parented to the container and is shown on the horse's attachment bone.
			if (Player.LocalPlayer.Instance.IsInitialized &&
				Player.LocalPlayer.Instance.ActiveHorsesCount > 0 &&
				!horse.Attributes.MaxedAllAttributes &&
				!spawnedEffects.ContainsKey(horse))
			{
				GameObject newEffect = GameObjectPool.Instantiate(horse.HorseController.HorseAgent.ExclamationPointPrefab.gameObject, exclamationSignifierContainer.transform);

				spawnedEffects.Add(horse, newEffect);
				newEffect.GetComponent<UIExclamationPointSignifier>().Show(horse.HorseController.HorseAgent.ExclamationPointAttachmentBone);
			}
		}
		
		public void HandleDayCycle()
		{
			// Removes every marker before rebuilding, so the new markers match the horses after
			// the day change.
			Coroutine.Create(TweenOutSignifiers(() => UpdateExclamationPointSignifiers()));
		}
		
		public void UpdateExclamationPointSignifiers(IWindow window = null)
		{
			foreach (KeyValuePair<HorseRecord, GameObject> effect in spawnedEffects)
			{
				// A horse without an agent or controller has nothing to attach to, so its marker
				// is removed.
				if (effect.Key.Agent == null || effect.Key.HorseController == null)
				{
					RemoveExclamationPointSignifier(effect.Key);
				}
			}
			
			Player.LocalPlayer.Instance.Record.Horses.ForEach(delegate(HorseRecord horse)
			{
				// A marker still tweening out keeps its entry, so its horse is not respawned in
				// this pass.
				if (!spawnedEffects.ContainsKey(horse))
				{
					SpawnExclamationPointSignifier(horse);
				}
			});
		}

		public void RemoveExclamationPointSignifier(HorseRecord horse)
		{
			if (spawnedEffects.ContainsKey(horse))
			{
				// The entry is removed only when the tween finishes.
				spawnedEffects[horse].GetComponent<UIExclamationPointSignifier>().TweenOutAndReturnToPool(spawnedEffects[horse], () => spawnedEffects.Remove(horse));
			}
		}
		#endregion
		#region Events
		protected override void HandleEscapeEvent()
		{
			base.HandleEscapeEvent();
			// Escape acts as a home-button click.
			UGUIEventListener.Get(homeButton).OnPointerClick(null);
		}
		#endregion

		#region Buttons

		#region Cycle Day Button
		private void HandleCycleDayButtonClickEvent(GameObject go)
		{
			Player.LocalPlayer.Instance.TryCycleDay();
		}
		#endregion


		#region Home Button
		private void HandleHomeButtonClickEvent(GameObject go)
		{
			// Disable the Interactable state to prevent multi-clicks 
			this.SetInteractable(false);

			// Deactivate the 'HUD' Menu and Player
			MenuManager.Instance.DeactivateMenu(this);
		 

			// fade to mask, then go back to main menu, shutdown local player, unload HUD, un-fade --- all while the screen is completely covered
			UIShutterMask.Instance.Show(null, () =>
			{
				// The player shuts down only once the mask covers the screen, before the main menu
				// returns.
				Player.LocalPlayer.Instance.Shutdown();

				MenuManager.Instance.ActivateMenu("MainMenu");

				UIShutterMask.Instance.Hide();
			},true);
		}
		#endregion

		#region Shop Button
		private void HandleShopButtonClickEvent(GameObject go)
		{
			bool noInternet = Application.internetReachability == NetworkReachability.NotReachable;

			// Same rule as on the start screen: the editor always opens the store, and a device
			// needs both a connection and reachability.
			if (IAPManager.Instance.IsConnected && !noInternet || Application.isEditor)
			{
				IAPShopDialog.Instance.Show();
			}
			else
			{
				UIMessageBoxYesNoDialog.Instance.Show(
					"NoConnection.TitleIAP",
					"NoConnection.Message",
					UIMessageBoxYesNoDialog.MessageBoxButtons.Yes,
					() => { IAPManager.Instance.TryConnect(); }
				);
			}
		}

		#endregion
		#region Daily Spins

		private void HandleSpinWheelButtonClickEvent(GameObject button)
		{
			// Same check as Update. With NextSpinTime 10:00 and the time now 09:59:30,
			// TotalSeconds is 30, so nothing opens.
			if ((Player.LocalPlayer.Instance.Record.NextSpinTime - DateTime.Now).TotalSeconds <= 0)
			{
				UIDailySpinDialog.Instance.Show();
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
