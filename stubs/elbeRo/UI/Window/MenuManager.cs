// Replacement for the maker's framework (elbeRo): the MenuManager; its children are the menus (found by GameObject name) and the dialogs.
using System.Collections.Generic;
using elbeRo.Singleton;
using UnityEngine;

namespace elbeRo.UI.Window
{
	public class MenuManager : MonoBehaviourSingleton<MenuManager>
	{
		private readonly List<Menu> navigationHistory = new List<Menu>();
		private Menu currentMenu;
		// The menu a dialog hid while it is shown (HideCurrentMenu).
		private Menu menuHiddenByDialog;

		public bool IsPendingTransition
		{
			get
			{
				foreach (Menu menu in GetComponentsInChildren<Menu>(true))
				{
					if (menu.IsInTransition) return true;
				}
				return false;
			}
		}

		// True while a modal dialog under the MenuManager is shown.
		public bool IsAnyBlockingDialogActive
		{
			get
			{
				foreach (IModalDialog dialog in GetComponentsInChildren<IModalDialog>())
				{
					if (!dialog.IsHiding) return true;
				}
				return false;
			}
		}

		public Menu GetMenu(string menuName)
		{
			foreach (Menu menu in GetComponentsInChildren<Menu>(true))
			{
				if (menu.name == menuName) return menu;
			}
			return null;
		}

		// Deactivates the current menu (remembered in the navigation history) and activates the named one.
		public void ActivateMenu(string menuName)
		{
			Menu menu = GetMenu(menuName);
			if (!menu)
			{
				Debug.LogWarning("MenuManager: no menu named " + menuName);
				return;
			}

			menuHiddenByDialog = null;
			if (currentMenu && currentMenu != menu)
			{
				navigationHistory.Add(currentMenu);
				currentMenu.Deactivate();
			}
			currentMenu = menu;
			menu.Activate();
		}

		public void DeactivateMenu(Menu menu)
		{
			if (!menu) return;
			if (currentMenu == menu) currentMenu = null;
			menu.Deactivate();
		}

		public void DeactivateMenuImmediately(string menuName)
		{
			Menu menu = GetMenu(menuName);
			if (!menu) return;
			if (currentMenu == menu) currentMenu = null;
			if (menuHiddenByDialog == menu) menuHiddenByDialog = null;
			menu.DeactivateImmediately();
		}

		public void ClearNavigationHistory()
		{
			navigationHistory.Clear();
		}

		// A dialog with HideCurrentMenu has finished showing: the menu under it is hidden.
		internal void HideCurrentMenuForDialog()
		{
			if (currentMenu && currentMenu.cachedGameObject.activeSelf)
			{
				menuHiddenByDialog = currentMenu;
				currentMenu.DeactivateImmediately();
			}
		}

		// That dialog hides: the menu comes back unless another menu was activated meanwhile.
		internal void RestoreMenuHiddenByDialog()
		{
			Menu menu = menuHiddenByDialog;
			menuHiddenByDialog = null;
			if (menu && currentMenu == menu)
			{
				menu.Activate();
			}
		}
	}
}
