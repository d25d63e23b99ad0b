/*
 * Shop dialog that lists in-app purchase items as pooled cells and keeps them current. While
 * enabled it listens to the IAP manager's progress, purchase and restore callbacks plus
 * item-update and reachability events, and asks the manager to connect; OnDisable removes the same
 * handlers. The grid is filled on enable and emptied only after the hide completes, and every
 * refresh request goes through UpdateData, which updates each existing cell on the next frame. A
 * restore attempt is tracked by a flag with a three-second timeout that shows a time-out message
 * unless a successful restore arrives first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using HorseHotel.Platform.IAP;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.UIHUDMenu;
using elbeRo.Audio;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.General;
using elbeRo.Localization;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;
using Coroutine = elbeRo.General.Coroutine;


namespace HorseHotel.UI.Dialogs.IAP
{
	[AddComponentMenu("HorseHotel/UI/Menus/Shop/IAPShopMenu")]
	public class IAPShopDialog : AbstractDialog<IAPShopDialog>
    {
		#region Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Buttons")]
		GameObject restoreButton;
		
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Shop Data")]
		GameObject shopItemPrefab;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Transform itemContainer;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Loading FX")]
		GameObject loadingEffect;

		/// <summary>
		/// Cells in database order as created by FillGrid; emptied by ClearGrid.
		/// </summary>
		List<IAPShopItem> shopItems;
		/// <summary>
		/// True from a restore request until it succeeds, fails or times out; it guards against a
		/// double start and a double stop.
		/// </summary>
		bool activityIndicatorIsActive;
		Coroutine stopActivityIndicatorCoroutine;
		#endregion Variables



        #region AbstractDialog<UIIAPShopDialog> Overrides
		protected override void OnAwake()
		{
			base.OnAwake();

			restoreButton.SetActive(false);
            shopItems = new List<IAPShopItem>();
        }



		protected override void OnEnable()
		{
			base.OnEnable();

			EventSystem.Instance.AddListener<UpdateIAPItemsEvent>(HandleUpdateIAPItemsEvent);
			EventSystem.Instance.AddListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);

			IAPManager.Instance.OnShowProgress		 += HandleShowProgressEvent;
			IAPManager.Instance.OnHideProgress		 += HandleHideProgressEvent;
			IAPManager.Instance.OnPurchaseFinished	 += HandlePurchaseFinishedEvent;
			IAPManager.Instance.OnPurchaseRestoreFinishedEvent += HandlePurchaseRestoreFinishedEvent;
			IAPManager.Instance.OnPurchaseRestoreFailedEvent += HandlePurchaseRestoreFailedEvent;
			IAPManager.Instance.TryConnect();

			// Keeps the template itself hidden; each pooled copy is switched on explicitly in
			// FillGrid.
			shopItemPrefab.SetActive(false);
			FillGrid();
		}



		private void OnDisable()
		{
			EventSystem.Instance.RemoveListener<UpdateIAPItemsEvent>(HandleUpdateIAPItemsEvent);
			EventSystem.Instance.RemoveListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);

			IAPManager.Instance.OnShowProgress		 -= HandleShowProgressEvent;
			IAPManager.Instance.OnHideProgress		 -= HandleHideProgressEvent;
			IAPManager.Instance.OnPurchaseFinished	 -= HandlePurchaseFinishedEvent;
			IAPManager.Instance.OnPurchaseRestoreFinishedEvent -= HandlePurchaseRestoreFinishedEvent;
			IAPManager.Instance.OnPurchaseRestoreFailedEvent -= HandlePurchaseRestoreFailedEvent;
		}
		#endregion AbstractDialog<UIIAPShopDialog> Overrides



		#region Methods
		public void Show(System.Action onComplete = null, System.Action onHide = null)
		{
			// The HUD's exclamation marker stays hidden while the shop is open; Hide turns it back
			// on.
			AbstractMenuSingleton<UIHUDMenu>.Instance.ToggleExclamationSignifier(false);

			ShowInternal(onHide, onComplete);
		}



		public override bool Hide(System.Action onComplete = null)
		{
			AbstractMenuSingleton<UIHUDMenu>.Instance.ToggleExclamationSignifier(true);

			// Remove all items on exit to save loading time (there are a lot of items!)
			return base.Hide(() =>
			{
				ClearGrid();

				if (onComplete != null)
				{
					onComplete();
				}
			});
		}



		protected override void UpdateDataInternal()
		{
			for (int i = 0; i < shopItems.Count; ++i)
			{
				shopItems[i].UpdateData();
			}
		}



		void FillGrid()
		{
			IAPItemSettings[] items = IAPItemDatabase.GetArrayOfItems();
			for (int i = 0; i < items.Length; ++i)
			{
				// Items flagged as hidden get no cell, so shopItems can hold fewer entries than
				// the database.
				if ( !items[i].DisplayInShop )
					continue;

				GameObject uiShopItem = GameObjectPool.Instantiate(shopItemPrefab, itemContainer);
				uiShopItem.SetActive(true);

				IAPShopItem shopItem = uiShopItem.GetComponent<IAPShopItem>();
				shopItem.UpdateData(items[i]);

				shopItems.Add(shopItem);
			}
		}



		void ClearGrid()
		{
			if (shopItems != null)
			{
				// Remove all grid cells and clear the list.
				for (int i = shopItems.Count; --i >= 0; )
				{
					GameObjectPool.ReturnToPool(shopItems[i].gameObject);
				}

				shopItems.Clear();
			}
		}



		public void HandleNetworkReachabilityEvent(NetworkReachabilityEvent ev)
		{
			if (ev.Reachability == NetworkReachability.NotReachable)
			{
				// This dialog is not dependent of network connection anyway. No need to reconnect and populate grid.
			}
			else if (!IAPManager.Instance.IsConnected)
			{
				// Reachable again while the manager is disconnected: retry the connection instead
				// of refreshing the cells.
				IAPManager.Instance.TryConnect();
			}
			else
			{
				// Already connected: only the cell data is refreshed.
				HandleUpdateIAPItemsEvent(null);
			}
		}



		/// <summary>
		/// Item-update events and purchase results only raise the refresh flag, so a burst of
		/// events collapses into one pass over the cells.
		/// </summary>
		void HandleUpdateIAPItemsEvent(UpdateIAPItemsEvent ev)
		{
			UpdateData();
		}



		void HandlePurchaseFinishedEvent(bool success, string sku, bool restored)
		{
			UpdateData();
		}



		void HandleShowProgressEvent()
		{
			if ( loadingEffect )
			{
				loadingEffect.SetActive(true);
			}
		}



		void HandleHideProgressEvent()
		{
			if ( loadingEffect )
			{
				loadingEffect.SetActive(false);
			}
		}


		public void HandlePurchaseRestoreFinishedEvent()
		{
			HandleUpdateIAPItemsEvent(null);
			// Success stops the restore tracking without the time-out message.
			SetRestoreSpinner(false, true);
		}


		public void HandlePurchaseRestoreFailedEvent(string error)
		{
			HandleUpdateIAPItemsEvent(null);
			// A failure also ends tracking, and because wasSuccessful is false it shows the
			// time-out message as well.
			SetRestoreSpinner(false, false);
		}
		#endregion Method



		#region UIDialog Overrides
		/// <summary>
		/// Left empty so tapping the background never closes the shop; escape falls back to the
		/// blocker only when there is no close button, and in that case it would do nothing either.
		/// </summary>
		protected override void HandleBlockerClickedEvent(GameObject go)
		{
		}
		#endregion UIDialog Overrides



		#region UIIAPShopDialog UI Event Handling
		void HandleRestoreButtonClickEvent(GameObject go)
		{
			SetRestoreSpinner(true);
			IAPManager.Instance.RestoreTransactions();
		}



		/// <summary>
		/// Example: a click at 0 s sets the flag and starts the timeout. A restore success at 1 s
		/// clears the flag with no message, so the timeout's call at 3 s finds the flag false and
		/// does nothing. With no reply by 3 s, the timeout clears the flag and shows the message,
		/// and a late failure is then ignored.
		/// </summary>
		void SetRestoreSpinner(bool enable, bool wasSuccessful = false)
		{
			if (enable && !activityIndicatorIsActive)
			{
				Debug.Log("Start spinning");
				activityIndicatorIsActive = true;
				
				if (stopActivityIndicatorCoroutine != null)
				{
					// Drops an earlier pending timeout so only the newest request can end the
					// tracking.
					stopActivityIndicatorCoroutine.KillCoroutine();
				}

				stopActivityIndicatorCoroutine = Coroutine.Create(StopActivityIndicator());
			}
			else if (!enable && activityIndicatorIsActive)
			{
				Debug.Log("Stop spinning");
				activityIndicatorIsActive = false;

				if (!wasSuccessful)
				{
					UIMessageBoxDialog.Instance.Show(string.Empty, "IAP.Restore.TimeOut");
				}
			}
		}



		IEnumerator StopActivityIndicator()
		{
			yield return new WaitForSeconds(3f);
			SetRestoreSpinner(false);
		}
		#endregion UIIAPShopDialog UI Event Handling
	}
}
