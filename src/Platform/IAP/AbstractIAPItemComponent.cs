using UnityEngine;

namespace HorseHotel.Platform.IAP
{
	/// <summary>
	/// Base of the components of an IAP item: what a purchase grants.
	/// Components are sub-assets of their item.
	/// </summary>
	public abstract class AbstractIAPItemComponent : ScriptableObject
	{
		#region Public Properties
		/// <summary>
		/// Gets whether the item may be displayed in the shop as far as this component is concerned.
		/// </summary>
		/// <value><c>true</c> by default.</value>
		public virtual bool DisplayInShop
		{
			get { return true; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Called when the item was purchased or restored.
		/// </summary>
		public abstract void OnPurchased(bool restored);
		#endregion

		#region Private Methods
		/// <summary>
		/// Sub-assets are hidden from the project hierarchy.
		/// </summary>
		protected virtual void OnEnable()
		{
			hideFlags = HideFlags.HideInHierarchy;
		}
		#endregion
	}
}
