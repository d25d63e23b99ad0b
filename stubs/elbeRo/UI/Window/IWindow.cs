// Replacement for the maker's framework (elbeRo): windows (menus and dialogs).
using System;

namespace elbeRo.UI.Window
{
	public interface IWindow
	{
		// The window's GameObject.
		UnityEngine.Object Object { get; }

		event Action<IWindow> OnActivationCompleted;
	}

	public interface IModalDialog : IWindow
	{
		// True while the dialog is hidden or hiding.
		bool IsHiding { get; }
	}
}
