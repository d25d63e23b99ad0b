/*
 * On entry, fetches the TutorialParameterMapping component from the MenuManager singleton's
 * GameObject and stores it in an instance parameter so later tutorial states can read it.
 */
using elbeRo.StateMachine.Parameters;
using elbeRo.Singleton;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using UnityEngine;
using elbeRo.UI.Window;
using HorseHotel.GameLogic.Tutorial;

namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Shared/Tutorials/Get Tutorial Parameter Mapping")]
    public sealed class GetTutorialParameterMapping : AbstractTutorialAction
    {
        [SerializeField] private InstanceParameter parameterMapping;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            Debug.Log("Getting Parameter Mapping");
            // GetComponent searches only that exact GameObject, so the mapping must sit beside the
            // MenuManager, not on a child.
            TutorialParameterMapping mapping = MonoBehaviourSingleton<elbeRo.UI.Window.MenuManager>.Instance.cachedGameObject.GetComponent<TutorialParameterMapping>();
            parameterMapping.Value = mapping;
        }
    }
}
