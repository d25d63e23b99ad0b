/*
 * Tracks the controllers of spawned horses. Initialize spawns one horse for each horse record of
 * the player. SpawnHorse instantiates the settings' model, ties a new HorseController to the
 * record and the agent, lists it, and adds a HUD exclamation marker. RemoveHorse unlists the
 * horse, removes its marker and disposes its controller. DestroyHorse also destroys the agent's
 * GameObject, and Clear does this for every listed horse.
 */
namespace HorseHotel.GameLogic.Horses
{
	using Camera;
	using GameLogic.Player;
	using elbeRo.Singleton;
	using UI;
	using UI.Menus;
	using UI.Menus.UIHUDMenu;
	using UnityEngine;
	using UnityEngine.AI;

	public sealed class HorseManager : AbstractSingleton<HorseManager>
	{
		#region Fields

		private System.Collections.Generic.List<HorseController> horses = new System.Collections.Generic.List<HorseController>();

		#endregion Fields

		#region Methods

		public static void Initialize(IPlayer player)
		{
			PlayerRecord pr = player.Record;
			foreach (HorseRecord horseRecord in pr.Horses)
			{
				SpawnHorse(horseRecord, false);
			}
		}

		public static void Clear()
		{
			// Always takes index 0, because DestroyHorse removes that entry from the list.
			while (Instance.horses.Count > 0)
			{
				DestroyHorse(Instance.horses[0]);
			}
		}

		public static void Shutdown()
		{
			Clear();
		}

		private static HorseController CreateController(HorseRecord record, AbstractHorseAgent agent)
		{
			HorseController result = null;
			// A record that already has a controller logs an error and yields null.
			if (record.Controller == null)
			{
				result = new HorseController(record, agent);
				// The HorseController constructor has already set record.Controller; this sets the
				// same value again.
				record.Controller = result;
			}
			else
			{
				Debug.LogError("The horse already has a controller attached.");
			}
			return result;
		}
		
		public static HorseController SpawnHorse(
			HorseRecord horseRecord,
			bool spawnThroughMinigame = false,
			Transform parent = null,
			Vector3? worldPosition = null,
			Quaternion? worldRotation = null)
		{
			// Returns null with no log if the record already has a controller or its settings or
			// model is missing. This also stops a horse from being spawned twice.
			if (horseRecord.Controller == null && horseRecord.Settings && horseRecord.Settings.Model)
			{
				// Default placement is a random nav mesh point, and the default rotation is the
				// camera's rotation turned by a random yaw between -180 and 180 degrees.
				var worldPoint = worldPosition.HasValue ? worldPosition.Value : GetRandomSpawnPosition();
				var WorldRotation = worldRotation.HasValue ? worldRotation.Value : CameraController.Instance.Camera.transform.rotation * Quaternion.Euler(0, UnityEngine.Random.Range(-180f, 180f), 0);
				GameObject horseObj = GameObject.Instantiate(horseRecord.Settings.Model, worldPoint, WorldRotation, parent);
				AbstractHorseAgent horseAgent = horseObj.GetComponent<AbstractHorseAgent>();
				HorseController cont = CreateController(horseRecord, horseAgent);
				if (cont)
				{
					Instance.horses.Add(cont);
				}
				// store reference to controller
				horseRecord.Controller = cont;

				// Yellow exclamation mark spawn
				AbstractMenuSingleton<UIHUDMenu>.Instance.SpawnExclamationPointSignifier(horseRecord);
				return cont;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Takes a random point within 10 units of the origin and snaps it to the nearest nav mesh
		/// position within 1000 units. Returns the origin if no nav mesh position is found.
		/// </summary>
		private static Vector3 GetRandomSpawnPosition()
		{
			Vector3 randomPoint = UnityEngine.Random.insideUnitSphere * 10f;
			NavMeshHit navMeshHit;
			if (NavMesh.SamplePosition(randomPoint, out navMeshHit, 1000f, NavMesh.AllAreas))
			{
				return navMeshHit.position;
			}
			else
			{
				return new Vector3(0, 0, 0);
			}
		}

		public static bool DestroyHorse(HorseController horseController)
		{
			bool isSuccessful = RemoveHorse(horseController);
			// The GameObject is destroyed even when RemoveHorse found nothing to remove.
			Object.Destroy(horseController.HorseAgent.cachedGameObject);
			return isSuccessful;
		}

		/// <summary>
		/// Removes the horse from the simulation.
		/// </summary>
		/// <param name="horseController">The horse controller.</param>
		public static bool RemoveHorse(HorseController horseController)
		{
			bool isSuccessful = false;
			// The marker is removed and the controller disposed only for a listed horse, so a
			// second call returns false and does not dispose again.
			if (Instance.horses.Remove(horseController))
			{
				AbstractMenuSingleton<UIHUDMenu>.Instance.RemoveExclamationPointSignifier(horseController.HorseRecord);
				horseController.Dispose();
				isSuccessful = true;
			}

			return isSuccessful;
		}

		public static void OnDayCycled()
		{
		}
		#endregion Methods
	}
}
