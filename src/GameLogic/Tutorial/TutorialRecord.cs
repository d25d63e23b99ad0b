/*
 * Saved progress of one tutorial: the tutorial asset reference is serialized, while the live
 * runtime link is kept out of both serializers and set by TutorialRuntime.
 */
namespace HorseHotel.GameLogic.Tutorial
{
	using HorseHotel.GameLogic.Horses;
	using HorseHotel.GameLogic.Player;
	using elbeRo.Database;
	using elbeRo.StateMachine;
	using System;
	using System.Runtime.Serialization;
	using UnityEngine;

	[DataContract]
	[Serializable]
	public sealed class TutorialRecord : AbstractStateMachineRecord
	{
		[SerializeField]
		[DataMember]
		private AssetRef<TutorialStateMachineController> tutorial;

		[NonSerialized]
		[IgnoreDataMember]
		private TutorialRuntime runtime;

		public TutorialRecord(TutorialStateMachineController tutorial) : base(tutorial)
		{
			this.tutorial = tutorial;
		}

		[IgnoreDataMember]
		public TutorialStateMachineController Tutorial { get { return this.tutorial; } }

		[IgnoreDataMember]
		public TutorialRuntime Runtime { get { return this.runtime; } set { this.runtime = value; } }

		public TutorialStateMachineController GetRuntimeTutorial()
		{
			// Returns null when no runtime is attached, for example before the tutorial starts or
			// after its runtime is disposed.
			if (this.runtime)
			{
				return this.runtime.TutorialStateMachine.Controller as TutorialStateMachineController;
			}
			return null;
		}

		public override void SetState(IState state)
		{
			// Only states marked Saved are stored, so after a reload the tutorial resumes at the
			// last saved state rather than the latest one.
			if (state is TutorialState && (state as TutorialState).Saved)
			{
				base.SetState(state);
			}
		}

		public override elbeRo.StateMachine.IStateMachineController GetController()
		{
			if (this.runtime != null)
			{
				return this.runtime.Tutorial;
			}
			return null;
		}
	}
}
