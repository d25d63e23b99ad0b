/*
 * Serializable pair of a state machine parameter asset and the object value that
 * SynchronizeParameters assigns to the controller parameter of the same name.
 */
namespace HorseHotel.GameLogic.Tutorial
{
	using elbeRo.StateMachine.Parameters;
	using System;
	using UnityEngine;

	[Serializable]
	public class TutorialParameter
	{
		[SerializeField]
		[HideInInspector]
		private SerializedParameter parameter;
		[SerializeField]
		[HideInInspector]
		private UnityEngine.Object value;

		public SerializedParameter Parameter { get { return this.parameter; } }
		public UnityEngine.Object Value { get { return this.value; } }
	}
}
