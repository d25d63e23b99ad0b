/*
 * Daily spin dialog: Show draws reward items from weighted setups, shuffles them and shows the
 * dialog, and the wheel is built from that list on the next data refresh. When the wheel reports a
 * finished spin, the dialog records quest progress, plays an effect and a sound, hides, and opens
 * the reward dialog with the won item. Closing is blocked while the wheel spins.
 */
using System.Collections.Generic;
using UnityEngine;

using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Quests;
using HorseHotel.GameLogic.Quests.Goals;
using elbeRo.Audio;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Extensions;
using elbeRo.Math;
using elbeRo.Pooling;
using elbeRo.Singleton;


namespace HorseHotel.UI.Dialogs
{
	[AddComponentMenu("HorseHotel/UI/Dialogs/UI: DailySpin Dialog")]
	public sealed class UIDailySpinDialog : AbstractDialog<UIDailySpinDialog>
	{
        #region RewardSetup
        [System.Serializable]
        public class RewardSetup
        {
            [SerializeField]
            public int count = 1;

            [VerifyContiguous]
            [SerializeField]
            public List<WeightedRandomItemSettings> collectibles = new List<WeightedRandomItemSettings>();
        }
        #endregion RewardSetup

        [SerializeField]
		[VerifyContiguous]
		[VerifyNotNullOrEmpty]
        [HideInInspector]
		RewardSetup[]		rewards;

		[SerializeField]
		[VerifyNotNull]
		UISpinningWheel		wheel;

		[SerializeField]
		[VerifyNotNull]
		GameObject			successEffect;

		[SerializeField]
		[VerifyNotNull]
		AudioObject			successAudio;

		[SerializeField]
		Color32[]			colors;

		[SerializeField]
		float				radius = 10.0f;

		List<ItemSettings>	items = new List<ItemSettings>();



		#region AbstractDialog<UIDailySpinMenu> Overrides
		protected override void OnAwake()
		{
			base.OnAwake();

			wheel.OnFinishedSpin += HandleFinishedWheelSpinEvent;
		}



		public void Show()
		{
			items.Clear();
			for (int i = 0; i < rewards.Length; ++i)
			{
				RewardSetup setup = rewards[i];
				// A fresh weighted list is built per setup and per Show, so draws made in one
				// opening do not shrink the pool for the next.
				WeightedRandomList<WeightedRandomItemSettings> spawnList = new WeightedRandomList<WeightedRandomItemSettings>(setup.collectibles);

				for (int c = 0; c < setup.count; ++c)
				{
					ItemSettings collectibleSettings = spawnList.GetAndRemoveItem(Random.value).ItemSettings;
					items.Add(collectibleSettings);
				}
			}
			// Shuffling mixes items from different setups on the wheel; for example, counts of 2
			// and 1 give three entries in random order.
			items.Shuffle();

			ShowInternal();
		}



		protected override void UpdateDataInternal()
		{
			// Runs only after UpdateData has been requested, and builds the wheel from the list
			// prepared in Show.
			wheel.Initialize(items, radius, colors);
		}



		protected override void PerformDefaultAction()
		{
			// The close button, the blocker and escape all end up here, so none of them can
			// dismiss the dialog mid-spin.
			if (wheel.IsSpinning)
				return;
			
			base.PerformDefaultAction();
		}
        #endregion UIDailySpinMenu Overrides



        #region EventHandler
        void HandleFinishedWheelSpinEvent(Vector3 position, ItemSettings item)
		{
			QuestManager.ReportQuestProgress(
				QuestProgress.Create<PlayerGoal>(1)
				.AddParameter("player", HorseHotel.GameLogic.Player.LocalPlayer.Instance)
				.AddParameter("trigger", PlayerGoal.TriggerType.DailySpin)
			);

			GameObjectPool.Instantiate(successEffect, cachedTransform, position);
			AudioManager.Play(successAudio);
			Hide(null);
			MonoBehaviourSingleton<UIRewardDialog>.Instance.Show(item);
		}
		#endregion EventHandler
	}
}
