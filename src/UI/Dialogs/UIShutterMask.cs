namespace HorseHotel.UI.Dialogs
{
    using System;
    using HorseHotel.Extensions;
    using elbeRo.UI;
    using UnityEngine;

    /// <summary>
    /// A class which represents the shutter mask.
    /// </summary>
    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Shutter Mask")]
    public sealed class UIShutterMask : AbstractDialog<UIShutterMask>
    {
        #region Public Methods

        /// <summary>
        /// Reuses a shutter that is still shown: onCompleted runs at once and onHide is dropped.
        /// </summary>
        public void Show(System.Action onHide = null, System.Action onCompleted = null, bool hideMenu = true)
        {
            this.HideCurrentMenu = hideMenu;

            // IsHiding counts as "not shown", so a new show only starts from a hidden or hiding
            // state.
            if (this.IsHiding)
            {
                this.ShowInternal(onHide, onCompleted);
            }
            else
            {
                Debug.Log("Shutter Mask already shown, continuing.." );
                onCompleted?.Invoke();
            }
        }

        #endregion

        /// <summary>
        /// A method which performs the default action, popping this menu off the stack.
        /// </summary>
        protected override void PerformDefaultAction()
        {
            // Intentionally left empty.
        }
        /// <summary>
        /// The shutter shows no data, so there is nothing to refresh.
        /// </summary>
        protected override void UpdateDataInternal()
        {
        }
    }
}
