/*
 * Dirt object that can show a pooled highlight effect, parented to itself and placed at its
 * position plus an offset.
 */
namespace HorseHotel.GameLogic.World.Buildings
{
	using elbeRo.General;
	using elbeRo.Pooling;
	using UnityEngine;

	[AddComponentMenu("HorseHotel/GameLogic/World/Buildings/Dirt")]
	public class Dirt : CachedMonoBehaviour
	{
		[SerializeField]
        [Header("Highlight")]
		private GameObject highlightFX;
		[SerializeField]
		private Vector3 highlightOffset;

		
        private GameObject highlightInstance = null;

		/// <summary>
		/// Calling show twice keeps the first instance and spawns no second one.
		/// </summary>
		public void ShowHighlight(bool show)
		{
			if(show)
			{
				// Without a highlightFX prefab, showing does nothing.
				if(highlightFX && !this.highlightInstance)
				{
					this.highlightInstance = GameObjectPool.Instantiate(highlightFX, this.cachedTransform, this.cachedTransform.position + highlightOffset);
				}
			}
			else if(this.highlightInstance)
			{
				// The instance goes back to the pool, and the field is cleared so a later show
				// spawns a fresh one; hiding when nothing is shown does nothing.
				GameObjectPool.ReturnToPool(this.highlightInstance);
				this.highlightInstance = null;
			}
		}
	}
}
