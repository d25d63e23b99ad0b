/*
 * Tutorial action that generates a mission from the configured settings and asks the local player
 * to accept it, staying unfinished until the acceptance callback runs.
 */
namespace HorseHotel.GameLogic.Tutorial.Actions
{
	using HorseHotel.GameLogic.Horses;
	using HorseHotel.GameLogic.Missions;
	using HorseHotel.GameLogic.Player;
	using HorseHotel.GameLogic.World.Tutorial.Actions;
	using elbeRo.StateMachine.Parameters;
	using UnityEngine;

	[AddComponentMenu("HorseHotel/Tutorial/Try Start Custom Mission")]
	public sealed class TryStartCustomMission : AbstractTutorialAction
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
			IsFinished = false;

			var missionSettings = mission.Value as MissionSettings;
			var missionRecord = MissionManager.Instance.GenerateMission(LocalPlayer.Instance, missionSettings);

			// The callback ignores its result argument. When it runs, it finishes the action,
			// stores the horse record, spawns the horse and writes the horse's agent object to the
			// parameter.
			LocalPlayer.Instance.TryAcceptMission(missionRecord, result =>
			{
				IsFinished = true;
				horseRecord.Value = missionRecord.Horse;
				var horse = HorseManager.SpawnHorse(missionRecord.Horse);
				horseAgent.Value = horse.HorseAgent.cachedGameObject;
			});
		}
	}
}
