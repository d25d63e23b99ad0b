/*
 * Base ScriptableObject for horse behaviour assets; it holds a horse settings reference and a main
 * texture, both exposed read-only.
 */
using elbeRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace HorseHotel.GameLogic.Horses.Behaviour
{
	[elbeRo.Attributes.DisallowMultipleComponent(typeof(AbstractHorseBehaviour))]
	public abstract class AbstractHorseBehaviour : ScriptableObject
	{
		#region Unity Editor values

		[SerializeField, HideInInspector]
		private HorseSettings horseSettings;

		[SerializeField, Preview(typeof(Texture))]
		private Texture2D mainTexture;

		#endregion

		#region Properties

		public HorseSettings AgentSettings
		{
			get { return horseSettings; }
		}

		public Texture2D MainTexture
		{
			get { return mainTexture; }
		}
		
		#endregion

		#region Unity methods

		protected virtual void OnEnable()
		{
			// Set on every enable, so the asset stays hidden from the hierarchy even after it is
			// reloaded.
			hideFlags = HideFlags.HideInHierarchy;
		}

		#endregion
	}
}
