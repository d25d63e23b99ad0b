using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.Singleton;
using HorseHotel.GameLogic.Items;


namespace HorseHotel.UI
{
	/// <summary>
	/// The root canvas of the game's UI. It flies collect messages (an item's icon or a label) from
	/// where an item was collected to its counter on the HUD. Points are world points on this
	/// canvas.
	/// </summary>
	[AddComponentMenu("HorseHotel/UI/UI: Canvas")]
	public sealed class UICanvas : MonoBehaviourSingleton<UICanvas>
	{
		#region Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Messages")]
		[Tooltip("The label of a text message; copied once per message")]
		Text messageTemplate;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Tooltip("The icon of an item message; copied once per message")]
		Image itemTemplate;

		[SerializeField]
		[Header("Flight")]
		float flyDuration = 0.8f;

		[SerializeField]
		GoEaseType flyEaseType = GoEaseType.Linear;

		[SerializeField]
		[Tooltip("At most this many icons fly for one collect, whatever the item count")]
		int maxItemCount = 10;
		#endregion Variables



		#region MonoBehaviourSingleton<UICanvas> Overrides
		protected override void OnAwake()
		{
			base.OnAwake();

			// The templates only serve as the originals of the flying messages.
			messageTemplate.gameObject.SetActive(false);
			itemTemplate.gameObject.SetActive(false);
		}
		#endregion MonoBehaviourSingleton<UICanvas> Overrides



		#region Static Methods
		/// <summary>
		/// Where an item's messages fly to: the coin display for coins, the treat display for
		/// everything else.
		/// </summary>
		public static Vector3 GetTargetPosition(ItemSettings itemSettings)
		{
			Menus.UIHUDMenu.UIHUDMenu hud = Menus.AbstractMenuSingleton<Menus.UIHUDMenu.UIHUDMenu>.Instance;

			if (itemSettings.GetComponent<CoinComponent>() != null)
			{
				return hud.CoinsDisplay.position;
			}

			return hud.TreatImage.transform.position;
		}



		/// <summary>
		/// Plays itemSound and flies one message from startPoint to endPoint: the sprite if one is
		/// given, the text if there is one, both if both are given. endCallback runs when it has
		/// arrived, or at once when there is nothing to show.
		/// </summary>
		public static void ShowItemCollectMessage(Sprite itemSprite, string text, AudioObject itemSound, ParticleSystem trailParticles, Vector3 startPoint, Vector3 endPoint, Action endCallback = null)
		{
			AudioManager.Play(itemSound);

			bool hasSprite = itemSprite != null;
			bool hasText = !string.IsNullOrEmpty(text);

			if (hasText)
			{
				GameObject label = Instance.Spawn(Instance.messageTemplate.gameObject, startPoint);
				label.GetComponent<Text>().text = text;
				Instance.Fly(label, trailParticles, endPoint, hasSprite ? null : endCallback);
			}

			if (hasSprite)
			{
				GameObject icon = Instance.Spawn(Instance.itemTemplate.gameObject, startPoint);
				icon.GetComponent<Image>().ApplySprite(itemSprite, true);
				Instance.Fly(icon, trailParticles, endPoint, endCallback);
			}

			if (!hasText && !hasSprite && endCallback != null)
			{
				endCallback();
			}
		}



		/// <summary>
		/// Flies one icon per item (at most maxItemCount), delay seconds apart. As each arrives
		/// rewardSound plays and endCallBack runs. Run it as a coroutine.
		/// </summary>
		public static IEnumerator ShowItemsCollectMessage(Sprite itemSprite, int itemCount, string itemName, AudioObject rewardSound, Vector3 startPoint, Vector3 endPoint, float delay, Action endCallBack, ParticleSystem trailParticles = null)
		{
			int count = Mathf.Min(itemCount, Instance.maxItemCount);

			for (int i = 0; i < count; i++)
			{
				ShowItemCollectMessage(itemSprite, itemName, null, trailParticles, startPoint, endPoint, () =>
				{
					AudioManager.Play(rewardSound);

					if (endCallBack != null)
					{
						endCallBack();
					}
				});

				yield return new WaitForSeconds(delay);
			}
		}
		#endregion Static Methods



		#region Methods
		GameObject Spawn(GameObject template, Vector3 position)
		{
			GameObject message = GameObjectPool.Instantiate(template, cachedTransform, position);
			message.transform.SetAsLastSibling();
			message.SetActive(true);

			return message;
		}



		void Fly(GameObject message, ParticleSystem trailParticles, Vector3 endPoint, Action endCallback)
		{
			GameObject trail = null;
			if (trailParticles)
			{
				trail = GameObjectPool.Instantiate(trailParticles.gameObject, message.transform, message.transform.position);
			}

			Go.to(message.transform, flyDuration, new GoTweenConfig()
				.position(endPoint)
				.setEaseType(flyEaseType)
				.onComplete(tween =>
				{
					// The trail goes back first, so it is not pooled inside the message.
					if (trail)
					{
						GameObjectPool.ReturnToPool(trail);
					}
					GameObjectPool.ReturnToPool(message);

					if (endCallback != null)
					{
						endCallback();
					}
				}));
		}
		#endregion Methods
	}
}
