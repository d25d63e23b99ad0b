/*
 * Describes one kind of horse: whether it is unique, its portrait, model prefab, behaviour list,
 * custom minigame, type, texture variants, horn and default unlocked state. The behaviour lookups
 * scan the list in stored order and skip null or destroyed entries, so the order decides which
 * match wins.
 */
namespace HorseHotel.GameLogic.Horses
{
	using Agent;
	using Behaviour;
	using elbeRo.Database;
	using GameLogic.Minigames;
	using elbeRo.Localization;
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class HorseSettings : IdAsset
	{
		#region Fields

		[SerializeField]
		private bool unique = false;

		[SerializeField]
		[elbeRo.Attributes.Preview(typeof(Sprite))]
		private Sprite portraitImage = default;

		[SerializeField]
		[Header("Model")]
		private GameObject model = default;

		/// <summary>
		/// Hidden from the inspector. OnEnable replaces a null list with an empty one so the
		/// lookups below can read Count.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private List<AbstractHorseBehaviour> behaviours = default;

		[SerializeField]
		private MinigameSettings customMinigame = default;

		[SerializeField]
		private HorseType horseType = default;

		[SerializeField]
		[elbeRo.Attributes.Preview(typeof(Texture))]
		[Header("Texture Variants")]
		private Texture2D mainTexture = default;

		[SerializeField]
		[elbeRo.Attributes.Preview(typeof(Texture))]
		private Texture2D eyeTexture = default;

		[SerializeField]
		[elbeRo.Attributes.Preview(typeof(Texture))]
		private Texture2D hairTexture = default;

		[SerializeField]
		[Header("Unicorn Horn")]
		private bool hasHorn = false;

		/// <summary>
		/// The default state, copied into each new HorseSettingsRecord.
		/// </summary>
		[SerializeField]
		private bool unlocked = true;
		#endregion Fields

		#region Properties

		public bool Unique { get { return unique; } }

		public Sprite PortraitImage { get { return portraitImage; } }

		public GameObject Model { get { return model; } }

		public MinigameSettings CustomMinigame { get { return customMinigame; } }

		public bool Unlocked { get { return unlocked; } }

		public HorseType HorseType { get { return horseType; } }

		public Texture2D MainTexture
		{
			get
			{
				return mainTexture;
			}

			set
			{
				mainTexture = value;
			}
		}

		/// <summary>
		/// HorseAgent applies this texture when a controller is assigned. Null leaves the model's
		/// own texture.
		/// </summary>
		public Texture2D EyeTexture
		{
			get
			{
				return eyeTexture;
			}

			set
			{
				eyeTexture = value;
			}
		}

		public Texture2D HairTexture
		{
			get
			{
				return hairTexture;
			}

			set
			{
				hairTexture = value;
			}
		}

		public bool HasHorn { get { return hasHorn; } }

		#endregion Properties

		#region Methods

		private void OnEnable()
		{
			if (behaviours == null)
			{
				behaviours = new List<AbstractHorseBehaviour>();
			}
		}

		/// <summary>
		/// Picks a random localization id whose prefix is built from the gender's enum name.
		/// </summary>
		public static string GetRandomHorseName(Gender gender)
		{
			// localization ids: Horse.Name.*
			return Localizer.GetRandomLocaID("Horse.Name." + gender.ToString());
		}

		/// <summary>
		/// Returns the first behaviour of type T or a subclass of it, or null if there is none.
		/// </summary>
		public T GetBehaviour<T>() where T : AbstractHorseBehaviour
		{
			var len = behaviours.Count;
			for (var i = 0; i < len; ++i)
			{
				var b = behaviours[i];
				if (b && typeof(T).IsAssignableFrom(b.GetType()))
				{
					return b as T;
				}
			}

			return null;
		}

		/// <summary>
		/// Same lookup as the generic version, but with a type given at runtime.
		/// </summary>
		public AbstractHorseBehaviour GetBehaviour(System.Type type)
		{
			var len = behaviours.Count;
			for (var i = 0; i < len; ++i)
			{
				var b = behaviours[i];
				if (b && type.IsAssignableFrom(b.GetType()))
				{
					return b;
				}
			}

			return null;
		}

		/// <summary>
		/// Appends every match to results without clearing it first.
		/// </summary>
		public void GetBehaviours<T>(IList<T> results) where T : AbstractHorseBehaviour
		{
			var len = behaviours.Count;
			for (var i = 0; i < len; ++i)
			{
				var b = behaviours[i];
				if (b && b is T)
				{
					results.Add(b as T);
				}
			}
		}

		/// <summary>
		/// Appends, without clearing results, every behaviour assignable to the given type.
		/// </summary>
		public void GetBehaviours(IList<AbstractHorseBehaviour> results, System.Type type)
		{
			var len = behaviours.Count;
			for (var i = 0; i < len; ++i)
			{
				var b = behaviours[i];
				if (b && type.IsAssignableFrom(b.GetType()))
				{
					results.Add(b);
				}
			}
		}

		/// <summary>
		/// Returns a new array that also includes null entries, which the lookups skip.
		/// </summary>
		public AbstractHorseBehaviour[] GetBehaviours()
		{
			return behaviours.ToArray();
		}

		/// <summary>
		/// The count includes null entries.
		/// </summary>
		public int GetBehaviourCount()
		{
			return behaviours.Count;
		}

		#endregion Methods
	}
}
