/*
 * Tutorial state machine asset identified by a GUID string id, which is used to tell running
 * tutorials apart.
 */
namespace HorseHotel.GameLogic.Tutorial
{
	using elbeRo.Attributes;
	using elbeRo.AssetVerifier.Attributes;
	using elbeRo.Database;
	using elbeRo.StateMachine;
	using elbeRo.StateMachine.Parameters;
	using UnityEngine;

	public class TutorialStateMachineController : StateMachineController, IIdAsset
	{
		[SerializeField]
		[Guid]
		[VerifyNotNullOrEmpty]
		private string id;

		public override string Id
		{
			get
			{
				return this.id;
			}
		}

		public TutorialStateMachine TutorialStateMachine
		{
			get
			{
				return rootGraph as TutorialStateMachine;
			}
		}

		/// <summary>
		/// Assigns each entry's value to the controller parameter that has the same name as the
		/// entry's parameter asset. Entries without an asset, or with no matching name, are
		/// skipped. For example, an asset named Horse with value X sets parameter Horse to X.
		/// </summary>
		public void SynchronizeParameters(TutorialParameter[] parameters)
		{
			for(int i = 0 ; i < parameters.Length ; i++)
			{
				SerializedParameter serializedParameter = parameters[i].Parameter;
				if(serializedParameter)
				{
					IStateMachineParameter parameter = this.GetParameter(serializedParameter.name);
					if(parameter != null)
					{
						parameter.ObjectValue = parameters[i].Value;	
					}
				}
			}
		}
	}
}
