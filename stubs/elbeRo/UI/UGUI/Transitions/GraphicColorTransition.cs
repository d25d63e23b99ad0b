// Replacement for the maker's framework (elbeRo): fades a UI graphic between its shown and hidden colour.
using elbeRo.UI.Transition;
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.UI.UGUI.Transitions
{
	public class GraphicColorTransition : AbstractTransition
	{
		[SerializeField]
		private Color shownColor = Color.white;

		[SerializeField]
		private Color hiddenColor = new Color(1f, 1f, 1f, 0f);

		private Graphic graphic;

		private Graphic Graphic
		{
			get
			{
				if (!graphic) graphic = GetComponent<Graphic>();
				return graphic;
			}
		}

		protected override object GetTarget()
		{
			Graphic target = Graphic;
			return target && shownColor != hiddenColor ? target : null;
		}

		protected override GoTweenConfig CreateConfig(bool tweenIn)
		{
			return new GoTweenConfig().colorProp("color", tweenIn ? shownColor : hiddenColor);
		}

		protected override void Apply(bool tweenIn)
		{
			if (Graphic) Graphic.color = tweenIn ? shownColor : hiddenColor;
		}
	}
}
