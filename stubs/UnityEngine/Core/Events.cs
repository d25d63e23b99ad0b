// Stand-in for the Unity engine: UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		[NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}
	}
}

namespace UnityEngine.Assertions
{
	/// <summary>
	/// Empty here, while Unity's Assert class has methods such as IsTrue and AreEqual.
	/// </summary>
	public static class Assert
	{
	}
}
