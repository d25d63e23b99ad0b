/*
 * Tutorial action that, on state enter, generates a mission from the configured settings and adds
 * the mission and its horse to the local player's record. It then spawns the horse and writes the
 * horse record and agent object into parameters for later states.
 */
namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
	using HorseHotel.GameLogic.Horses;
	using HorseHotel.GameLogic.Missions;
	using HorseHotel.GameLogic.Player;
	using HorseHotel.GameLogic.World.Tutorial.Actions;
	using elbeRo.StateMachine.Parameters;
	using UnityEngine;

	[AddComponentMenu("HorseHotel/Shared/Tutorials/Spawn Horse From Mission")]
	public sealed class SpawnHorseFromMission : AbstractTutorialAction
	{
		[SerializeField]
		private ObjectParameter mission;
		[SerializeField]
		private InstanceParameter horseRecord;
		[SerializeField]
		private GameObjectParameter horseAgent;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var missionSettings = mission.Value as MissionSettings;
			var missionRecord = MissionManager.Instance.GenerateMission(LocalPlayer.Instance, missionSettings);

			LocalPlayer.Instance.Record.AddMission(missionRecord);
            LocalPlayer.Instance.Record.AddHorse(missionRecord.Horse);

			// Unlike TryStartCustomMission, all of this happens at once, with no acceptance step.
			horseRecord.Value = missionRecord.Horse;
			var horse = HorseManager.SpawnHorse(missionRecord.Horse);
			horseAgent.Value = horse.HorseAgent.cachedGameObject;
		}
	}
}
