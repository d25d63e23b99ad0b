/*
 * Base asset for item behaviours. Subclasses implement Redeem for an item record, and every
 * instance hides itself from the hierarchy when enabled.
 */
namespace HorseHotel.GameLogic.Items
{
	using UnityEngine;

	public abstract class AbstractItemComponent : ScriptableObject
	{
		#region Fields

		[SerializeField]
		[HideInInspector]
		private ItemSettings item;

		#endregion Fields

		#region Properties

		public ItemSettings Item { get { return item; } }

		#endregion Properties

		#region Methods

		public abstract void Redeem(ItemRecord itemRecord);

		protected virtual void OnEnable()
		{
			// Overrides of OnEnable need to call base to keep this flag set.
			hideFlags = HideFlags.HideInHierarchy;
		}

		#endregion Methods
	}
}
