/*
 * Passes when a swipe in the configured direction is recognized. One recognizer is kept across
 * visits, registered with TouchKit on entry and removed on exit. Its event sets the flag and each
 * state update clears it, so a swipe counts only until the next update.
 */
using HorseHotel.GameLogic.Tutorial.Conditions;
using elbeRo.Input;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Input
{
	[AddComponentMenu("HorseHotel/Input/Swipe Gesture")]
	public sealed class SwipeGesture : AbstractMinigameCondition
	{
		private bool isValid;
		
		private TKSwipeRecognizer swipeRecognizer;
		
		[SerializeField]
		private TKSwipeDirection swipeDirection;
		
		[SerializeField]
		private float minimumDistance = 40f;
		
		[SerializeField]
		private float allowedVariance = 35f;
		
		public override bool Validate()
		{
			return this.isValid;
		}

		public override void OnStateEntered()
		{
			base.OnStateEntered();
			this.isValid = false;
			
			if (this.swipeRecognizer == null)
			{
				// Built only on the first entry, so later changes to the direction, distance or
				// variance fields are not picked up.
				this.swipeRecognizer = new TKSwipeRecognizer(this.swipeDirection, this.minimumDistance, this.allowedVariance);
				this.swipeRecognizer.gestureRecognizedEvent += HandleSwipeRecognizedEvent;
			}
			TouchKit.addGestureRecognizer(this.swipeRecognizer);
		}

		public override void OnStateExit()
		{
			if (this.swipeRecognizer != null)
			{
				TouchKit.removeGestureRecognizer(this.swipeRecognizer);
			}
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();
			this.isValid = false;
		}
		
		private void HandleSwipeRecognizedEvent(TKSwipeRecognizer swipeRecognizer)
		{
			this.isValid = true;
		}
	}
}
