/*
 * Holds game-wide tuning values in one ScriptableObject asset and exposes them through static
 * accessors. Every static member goes through Instance, which loads the asset from Resources on
 * first use. The lookups pick random rewards and items, clamp debriefing keys by success level,
 * and search the icon and minigame tables by key. When no table entry matches, they return the
 * default struct's fields.
 */
using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Minigames;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Math;
using UnityEngine;

namespace HorseHotel.GameLogic
{
	public class GameSettings : ScriptableObject
	{
		#region Structs
		
		[Serializable]
		public struct HorseAttributeIconStruct
		{
			[SerializeField]
			public HorseAttributeType type;
			[SerializeField]
			public Sprite icon;
			[SerializeField]
			public Color barColor;
		}
		
		[Serializable]
		public struct MinigameCostsAndReward
		{
			[SerializeField]
			public MinigameSettings minigame;
			[SerializeField]
			public int energyCost;
			[SerializeField]
			public int attributeReward;
		}

		#endregion

		private static GameSettings instance;

		#region Unity Editor values

		[SerializeField]
		private int maxCollectiblesSpawn = 5;
		
		[SerializeField, TimeSpan]
		private float dailySpinInterval = 120;

		[SerializeField]
		private int rewardPerDay = 10;
		[SerializeField]
		private int[] defaultRewardTable = {25,50,60,75};

		[SerializeField]
		private string[] defaultDebriefing =
		{
			"Mission.Debriefing.Version1",
			"Mission.Debriefing.Version2",
			"Mission.Debriefing.Version3",
			"Mission.Debriefing.Version4"
		};
		
		[SerializeField, VerifyContiguous]
        private List<WeightedRandomItemSettings> collectibles = new List<WeightedRandomItemSettings>();

        [SerializeField]
        private List<HorseAttributeIconStruct> attributeIcons = new List<HorseAttributeIconStruct>();

        [SerializeField]
        private List<MinigameCostsAndReward> minigameCostsAndRewards = new List<MinigameCostsAndReward>();

        #endregion

        #region Singleton

        public static GameSettings Instance
        {
        	get
        	{
				if (!instance)
				{
					instance = Resources.Load<GameSettings>("GameSettings");

					if(!instance)
					{
						// If no GameSettings asset is found in Resources, an in-memory object with
						// the field defaults above is created, hidden and never saved with scenes.
						instance = CreateInstance<GameSettings>();
						instance.hideFlags = HideFlags.HideAndDontSave;
					}
				}

				return instance;
			}
		}

		#endregion
		
		
		
		#region Properties

		public static int MaxCollectiblesSpawn
		{
			get { return Instance.maxCollectiblesSpawn; }
		}
		
		/// <summary>
		/// The value is stored in seconds for the inspector, so the default 120 becomes a
		/// two-minute TimeSpan.
		/// </summary>
		public static TimeSpan DailySpinInterval  { get { return TimeSpan.FromSeconds(Instance.dailySpinInterval); } }

		public static int RewardPerDay { get { return Instance.rewardPerDay; } }

		#endregion

		public static int GetRandomReward()
		{
			// This is a uniform pick: Random.Range with int bounds excludes the maximum, so four
			// entries give indices 0 to 3.
			return Instance.defaultRewardTable[UnityEngine.Random.Range(0, Instance.defaultRewardTable.Length)];
		}

		public static string GetDebriefingBySucess(int success)
		{
			// Out-of-range success levels are clamped: with four keys, 7 reads index 3 and -2
			// reads index 0.
			return Instance.defaultDebriefing[Mathf.Clamp(success, 0, Instance.defaultDebriefing.Length - 1)];
		}
		
		public static ItemSettings GetRandomItem()
		{
			// A fresh weighted list is built from the collectibles on every call, then sampled
			// with a value in [0, 1].
			WeightedRandomList<WeightedRandomItemSettings> weightedCollectibles = new WeightedRandomList<WeightedRandomItemSettings>(Instance.collectibles);
			return weightedCollectibles.GetItem(UnityEngine.Random.value).ItemSettings;
		}

		public static Sprite GetIconForHorseAttribute(HorseAttributeType type)
		{
			// List.Find returns a default struct when no entry has this type, so a missing
			// attribute yields a null sprite here and an all-zero colour below.
			return Instance.attributeIcons.Find(e => e.type == type).icon;
		}

		public static Color GetColorForHorseAttribute(HorseAttributeType type)
		{
			return Instance.attributeIcons.Find(e => e.type == type).barColor;
		}

		public static int GetAttributeRewardForMinigame(MinigameSettings minigame)
		{
			// Entries match by minigame Id, not by reference. An unlisted minigame gets the
			// default struct, so both reward and energy cost come back as 0.
			return Instance.minigameCostsAndRewards.Find(e => e.minigame.Id.Equals(minigame.Id)).attributeReward;
		}

		public static int GetEnergyCostForMinigame(MinigameSettings minigame)
		{
			return Instance.minigameCostsAndRewards.Find(e => e.minigame.Id.Equals(minigame.Id)).energyCost;
		}
	}
}
