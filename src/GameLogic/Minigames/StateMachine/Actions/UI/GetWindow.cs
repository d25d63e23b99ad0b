/*
 * Finds a window under the MenuManager by GameObject name and writes it into a GameObject
 * parameter reference. It scans the IWindow components in the manager's children in order and
 * stops at the first match; with no match the result keeps whatever it held before.
 */
using elbeRo.UI.Window;
using UnityEngine;
using elbeRo.Attributes;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.UI
{
    [AddComponentMenu("HorseHotel/UI/Get Window")]
    public class GetWindow : AbstractAction
    {
        [SerializeField, WindowField]
        protected string windowName;

        [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private GameObjectParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Without the includeInactive flag, windows on inactive GameObjects are not returned
            // and cannot be found.
            var windows = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentsInChildren<IWindow>();
            for (int i = 0; i < windows.Length; i++)
            {
                if (windows[i].Object.name == windowName)
                {
                    result.Value = windows[i].Object as GameObject;
                    break;
                }
            }
        }
    }
}
