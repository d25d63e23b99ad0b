// Replacement for the maker's framework (elbeRo): a component running a state machine graph on its GameObject (the horses' AI).
using System;
using UnityEngine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.GameObjectStateMachine
{
	public class GameObjectRuntime : MonoBehaviour
	{
		// The graph asset (Resources path in data); each component runs its own copy.
		[SerializeField]
		private StateMachineController controller;

		[NonSerialized]
		private StateMachineRuntime runtime;
		[NonSerialized]
		private bool started;

		public StateMachineRuntime Runtime { get { return EnsureRuntime(); } }

		public StateMachineController Controller
		{
			get { var current = EnsureRuntime(); return current != null ? (StateMachineController)current.Controller : null; }
		}

		private StateMachineRuntime EnsureRuntime()
		{
			if (runtime == null && controller != null)
			{
				runtime = new StateMachineRuntime(controller);
				runtime.GameObject = gameObject;
			}
			return runtime;
		}

		private void Start()
		{
			if (EnsureRuntime() != null && !started)
			{
				started = true;
				runtime.Start();
			}
		}

		private void Update()
		{
			if (runtime != null && started)
			{
				runtime.Update();
			}
		}

		private void OnDestroy()
		{
			if (runtime != null)
			{
				runtime.Dispose();
			}
		}

		public void SetTrigger(string name)
		{
			var current = Controller;
			if (current != null)
			{
				current.SetTrigger(name);
			}
		}

		public void SetBool(string name, bool value)
		{
			var current = Controller;
			if (current != null)
			{
				current.SetBool(name, value);
			}
		}

		public object GetObject(string name)
		{
			var current = Controller;
			return current != null ? current.GetObject(name) : null;
		}
	}
}
