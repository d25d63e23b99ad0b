/*
 * Abstract serializable agent record; its Controller and Agent links are excluded from
 * data-contract serialization.
 */
using System;
using elbeRo.Serialization;
using UnityEngine;
using System.Runtime.Serialization;

namespace HorseHotel.GameLogic.Agent
{
	[DataContract]
	[Serializable]
	public abstract class AbstractAgentRecord : SerializedUnique, IAgentRecord
	{
		[IgnoreDataMember]
		public abstract IAgentController Controller { get; set; }
		[IgnoreDataMember]
		public abstract IAgent Agent { get; }
	}
}
