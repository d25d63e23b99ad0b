/*
 * Extension methods that set the Interactable flag of UGUIEventListener buttons on a window. They
 * act either on a given list of buttons or on every listener in the window's hierarchy, and one
 * variant leaves a single object out.
 */
using UnityEngine;

namespace HorseHotel.Extensions
{
    public static class IWindowExtension
    {
        public static void SetInteractable(this elbeRo.UI.Window.IWindow window, bool interactable, params GameObject[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                GameObject button = buttons[i];

                // Null or destroyed entries are skipped, so the array may contain gaps.
                if(button)
                {
                    elbeRo.UI.UGUI.UGUIEventListener.Get(button).Interactable = interactable;
                }
            }
        }

        public static void SetInteractable(this elbeRo.UI.Window.IWindow window, bool interactable)
        {
            // Requires the window to be a MonoBehaviour; GetComponentsInChildren includes the
            // window's own object and, by default, skips inactive children.
            var buttons = (window as MonoBehaviour).GetComponentsInChildren<elbeRo.UI.UGUI.UGUIEventListener>();

            foreach(var button in buttons)
            {
                button.Interactable = interactable;
            }
        }

        public static void SetInteractableExcluding(this elbeRo.UI.Window.IWindow window, bool interactable, GameObject exclcuding)
        {
            var buttons = (window as MonoBehaviour).GetComponentsInChildren<elbeRo.UI.UGUI.UGUIEventListener>();

            foreach (var button in buttons)
            {
                // Only the exact excluded object is left out; listeners on its children still
                // change.
                if (button.gameObject != exclcuding)
                {
                    button.Interactable = interactable;
                }
            }
        }

        public static void SetInteractable(this elbeRo.UI.Window.IWindow window, bool interactable, params elbeRo.UI.UGUI.UGUIEventListener[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                elbeRo.UI.UGUI.UGUIEventListener button = buttons[i];

                if (button)
                {
                    button.Interactable = interactable;
                }
            }
        }
    }
}
