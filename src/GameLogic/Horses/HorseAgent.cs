/*
 * Applies a horse's eye and hair textures to its model and shows or hides its rider and gear
 * objects. Assigning a controller reads the HorseRecord's settings textures and passes them
 * through the EyeTexture and HairTexture setters. Those setters store the texture and write it
 * into the first one or two materials of the eyes, hair and mane renderers. The getters read the
 * texture back from the first material when nothing is cached. Clicks are passed to the
 * controller's TryInteraction.
 */
namespace HorseHotel.GameLogic.Horses
{
	using Agent;
	using elbeRo.General;
	using UnityEngine;
	using UnityEngine.EventSystems;

	[AddComponentMenu("HorseHotel/GameLogic/Horses/Horse Agent")]
	public sealed class HorseAgent : AbstractHorseAgent
	{
		#region Fields

		/// <summary>
		/// The eyes gameobject used to configure this horse
		/// </summary>
		[SerializeField]
		[Space(10f)]
		[Header("Horse Agent Values")]
		private GameObject eyes = null;

		/// <summary>
		/// The hair gameobject used to configure this horse
		/// </summary>
		[SerializeField]
		private GameObject hair = null;

		/// <summary>
		/// The rider
		/// </summary>
		[SerializeField]
		private GameObject rider = null;

		/// <summary>
		/// The gear
		/// </summary>
		[SerializeField]
		private GameObject gear = null;

		/// <summary>
		/// Null until a setter runs or a getter first reads the texture from the renderer's
		/// material slot 0.
		/// </summary>
		private Texture2D eyeTexture;
		private Texture2D hairTexture;

		#endregion Fields

		#region Properties

		/// <summary>
		/// The horse controller attached to this agent
		/// </summary>
		public override IAgentController Controller
		{
			get { return base.Controller; }
			set
			{
				// The base setter runs first so that Controller below already returns the new
				// value.
				base.Controller = value;
				// initialize the agent by its record values
				if (Controller != null)
				{
					// If the record is not a HorseRecord, the cast gives null and no textures are
					// applied.
					HorseRecord horseRecord = Controller.Record as HorseRecord;
					if (horseRecord)
					{
						HorseSettings horseSettings = horseRecord.Settings;
						// Only non-null settings textures are applied, so a missing one leaves the
						// model's own material texture in place.
						if (horseSettings.EyeTexture)
						{
							EyeTexture = horseSettings.EyeTexture;
						}
						if (horseSettings.HairTexture)
						{
							HairTexture = horseSettings.HairTexture;
						}
					}
				}
			}
		}

		/// <summary>
		/// The texture assigned to the eyes, if available.
		/// </summary>
		/// <value>The eye texture.</value>
		public Texture2D EyeTexture
		{
			get
			{
				// The texture is read lazily from slot 0, only while no texture is cached. If the
				// main texture is not a Texture2D the cast gives null, and the next get reads it
				// again.
				if (!eyeTexture && eyes)
				{
					Renderer renderer = eyes.GetComponent<Renderer>();
					if (renderer)
					{
						eyeTexture = renderer.materials[0].mainTexture as Texture2D;
					}
				}

				return eyeTexture;
			}

			set
			{
				// The field is stored before the update because UpdateEyesTexture reads the field,
				// not the argument.
				eyeTexture = value;
				UpdateEyesTexture();
			}
		}

		/// <summary>
		/// The texture assigned to the hair, if available. 
		/// </summary>
		public Texture2D HairTexture
		{
			get
			{
				if (!hairTexture && hair)
				{
					Renderer renderer = hair.GetComponent<Renderer>();
					if (renderer)
					{
						hairTexture = renderer.materials[0].mainTexture as Texture2D;
					}
				}

				return hairTexture;
			}

			set
			{
				hairTexture = value;
				UpdateHairTexture();
			}
		}

		public bool RiderEnabled
		{
			// Uses activeInHierarchy, so this reads false under an inactive parent even right
			// after setting true.
			get { return rider.activeInHierarchy; }
			set { rider.SetActive(value); }
		}

		public bool GearEnabled
		{
			get { return gear.activeInHierarchy; }
			set { gear.SetActive(value); }
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Writes the cached texture into material slot 0 and, if present and non-null, slot 1. Any
		/// further slots keep their texture. Does nothing if eyes or its renderer is missing.
		/// </summary>
		private void UpdateEyesTexture()
		{
			if (eyes)
			{
				Renderer renderer = eyes.GetComponent<Renderer>();
				if (renderer)
				{
					renderer.materials[0].mainTexture = eyeTexture;
					if((renderer.materials.Length > 1) && renderer.materials[1])
					{
						renderer.materials[1].mainTexture = eyeTexture;
					}
				}
			}
		}

		/// <summary>
		/// Repeats the same slot 0 and slot 1 write for the hair object and both mane objects,
		/// skipping each one that is unassigned or has no renderer.
		/// </summary>
		private void UpdateHairTexture()
		{
			if (hair)
			{
				Renderer renderer = hair.GetComponent<Renderer>();
				if (renderer)
				{
					renderer.materials[0].mainTexture = hairTexture;
					if ((renderer.materials.Length > 1) && renderer.materials[1])
					{
						renderer.materials[1].mainTexture = hairTexture;
					}
				}
			}

			if (leftMane)
			{
				Renderer renderer = leftMane.GetComponent<Renderer>();
				if (renderer)
				{
					renderer.materials[0].mainTexture = hairTexture;
					if ((renderer.materials.Length > 1) && renderer.materials[1])
					{
						renderer.materials[1].mainTexture = hairTexture;
					}
				}
			}

			if (rightMane)
			{
				Renderer renderer = rightMane.GetComponent<Renderer>();
				if (renderer)
				{
					renderer.materials[0].mainTexture = hairTexture;
					if ((renderer.materials.Length > 1) && renderer.materials[1])
					{
						renderer.materials[1].mainTexture = hairTexture;
					}
				}
			}
		}

		/// <summary>
		/// Clicks are ignored until a controller has been assigned.
		/// </summary>
		public override void HandleClickEvent(PointerEventData eventData)
		{
			if (Controller != null)
			{
				Controller.TryInteraction(this);
			}
		}

		#endregion Methods
	}
}
