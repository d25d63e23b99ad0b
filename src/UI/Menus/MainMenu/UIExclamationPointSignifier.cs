using System;
using UnityEngine;

using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Pooling;


namespace HorseHotel.UI.Menus.MainMenu
{
	/// <summary>
	/// The exclamation point over a horse that still needs care: a pooled HUD element that follows
	/// a bone of the horse on screen, scaling in when shown and out before it goes back to the pool.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/Menus/MainMenu/UI: Exclamation Point Signifier")]
	public sealed class UIExclamationPointSignifier : CachedMonoBehaviour
	{
		#region Variables
		[SerializeField]
		float tweenDuration = 0.3f;

		[SerializeField]
		GoEaseType easeType = GoEaseType.Linear;

		Transform bone;
		GoTween scaleTween;
		#endregion Variables



		#region Unity Methods
		/// <summary>
		/// After the animation has moved the bone, the signifier is put over it.
		/// </summary>
		void LateUpdate()
		{
			if (bone)
			{
				cachedTransform.position = bone.gameObject.GetWorldCenter().WorldToPointOnRectTransform(bone.gameObject.layer, cachedRectTransform);
			}
		}



		void OnReturnedToPool()
		{
			bone = null;
			KillTween();
		}
		#endregion Unity Methods



		#region Methods
		public void Show(Transform bone)
		{
			this.bone = bone;
			LateUpdate();

			KillTween();
			cachedTransform.localScale = Vector3.zero;
			scaleTween = Go.to(cachedTransform, tweenDuration, new GoTweenConfig()
				.scale(Vector3.one)
				.setEaseType(easeType));
		}



		/// <summary>
		/// Scales the signifier out, then returns the given object to the pool and runs onComplete.
		/// onComplete runs in a later frame, never during this call.
		/// </summary>
		public void TweenOutAndReturnToPool(GameObject go, Action onComplete)
		{
			KillTween();
			scaleTween = Go.to(cachedTransform, tweenDuration, new GoTweenConfig()
				.scale(Vector3.zero)
				.setEaseType(easeType)
				.onComplete(tween =>
				{
					scaleTween = null;
					GameObjectPool.ReturnToPool(go);

					if (onComplete != null)
					{
						onComplete();
					}
				}));
		}



		void KillTween()
		{
			if (scaleTween != null)
			{
				scaleTween.destroy();
				scaleTween = null;
			}
		}
		#endregion Methods
	}
}
