using System;
using UnityEngine;
using UnityEngine.UI;

using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using HorseHotel.Extensions;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Missions;
using HorseHotel.Platform.Ads;


namespace HorseHotel.UI.Dialogs
{
	/// <summary>
	/// Dialog that shows the debriefing and reward of a mission that has ended. Accepting leads to
	/// the rewarded video offer when a video is available; onDone runs once that offer (or this
	/// dialog) has closed, so the mission is finished with the final multiplier.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Dialogs/UI: MissionFinish Dialog")]
	public sealed class UIMissionFinishDialog : AbstractDialog<UIMissionFinishDialog>
	{
		#region Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Dynamic Data")]
		Image horsePortrait;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Image ownerPortrait;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text debriefingTextLabel;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text rewardTextLabel;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Buttons")]
		GameObject acceptButton;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Sound")]
		AudioObject missionFinishedSound;

		MissionRecord currentMission;
		Action onDone;
		#endregion Variables



		#region AbstractDialog<UIMissionFinishDialog> Overrides
		protected override void OnAwake()
		{
			base.OnAwake();

			UGUIEventListener.Get(acceptButton).onPointerClick = HandleAcceptButtonClickEvent;
		}



		protected override void UpdateDataInternal()
		{
			debriefingTextLabel.text = currentMission.GetLocalizedDebriefing(GetSuccess(currentMission.Horse));
			rewardTextLabel.text = currentMission.GetReward().ToCredits();
			horsePortrait.ApplySprite(currentMission.Horse.Settings.PortraitImage);
			ownerPortrait.ApplySprite(currentMission.Owner.Settings.Portrait);
		}



		/// <summary>
		/// Ignored while hiding, so the mission cannot be finished twice.
		/// </summary>
		protected override void PerformDefaultAction()
		{
			if (!IsHiding)
			{
				UGUIEventListener.Get(acceptButton).OnPointerClick(null);
			}
		}



		/// <summary>
		/// Escape counts as accepting; the mission has ended either way.
		/// </summary>
		protected override void HandleEscapeEvent()
		{
			PerformDefaultAction();
		}
		#endregion AbstractDialog<UIMissionFinishDialog> Overrides



		#region Methods
		public void Show(MissionRecord missionRecord, Action onDone)
		{
			currentMission = missionRecord;
			this.onDone = onDone;

			ShowInternal();
		}



		/// <summary>
		/// The debriefing index (0 to 3) from how well the horse was cared for: the mean of its
		/// attributes other than energy, in quarters of the maximum.
		/// </summary>
		static int GetSuccess(HorseRecord horse)
		{
			int sum = 0;
			int count = 0;

			foreach (HorseAttribute attribute in horse.Attributes.All)
			{
				if (attribute.Type != HorseAttributeType.Energy)
				{
					sum += attribute.Value;
					count++;
				}
			}

			if (count == 0)
			{
				return 0;
			}

			return Mathf.Clamp(sum * 4 / (count * HorseAttributes.MaxAttributeValue), 0, 3);
		}



		void HandleAcceptButtonClickEvent(GameObject go)
		{
			MissionRecord mission = currentMission;
			Action done = onDone;
			onDone = null;

			Hide(() =>
			{
				AudioManager.Play(missionFinishedSound);

				// The video offer doubles the reward through the mission's multiplier before the
				// mission is finished.
				bool rewardedVideo = IronSourceManager.Instance && IronSourceManager.Instance.RewardedVideoAvailable;
				Platform.Tracking.LogMissionFinished(rewardedVideo, GetSuccess(mission.Horse));
				if (rewardedVideo)
				{
					UIRewardedVideoDialog.Instance.Show(mission, done);
				}
				else if (done != null)
				{
					done();
				}
			});
		}
		#endregion Methods
	}
}
