// Stand-in for the Unity engine: the Animator (parameters by name and hash, triggers, the state last played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}

	// A parameter as a prefab declares it; the Animator's parameter list is made of these.
	[Serializable]
	public class AnimatorControllerParameter
	{
		public string name = "";
		public AnimatorControllerParameterType type = AnimatorControllerParameterType.Float;
		public float defaultFloat;
		public int defaultInt;
		public bool defaultBool;

		public int nameHash { get { return Animator.StringToHash(name); } }
	}

	public struct AnimatorStateInfo
	{
		internal int nameHash;
		internal int pathHash;
		internal float stateNormalizedTime;
		internal float stateLength;

		public int shortNameHash { get { return nameHash; } }
		public int fullPathHash { get { return pathHash; } }
		public float normalizedTime { get { return stateNormalizedTime; } }
		public float length { get { return stateLength; } }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == nameHash || hash == pathHash;
		}
	}

	public class Animator : Behaviour
	{
		// The parameters the prefab declares; SetX of a name not in here adds it.
		public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
		public float speed = 1f;

		// Every state lasts one second: normalizedTime grows by one a second (times speed).
		const float StateLength = 1f;

		struct LayerState
		{
			public int shortNameHash;
			public int fullPathHash;
			public float time;
		}

		// Runtime state, not copied by Instantiate (a copy starts from the declared defaults, as in the engine).
		[NonSerialized] Dictionary<int, float> floats;
		[NonSerialized] Dictionary<int, int> ints;
		[NonSerialized] Dictionary<int, bool> bools;
		[NonSerialized] Dictionary<int, LayerState> layers;
		[NonSerialized] List<int> setTriggers;

		static readonly Dictionary<int, string> namesByHash = new Dictionary<int, string>();
		static readonly List<Animator> ticking = new List<Animator>();

		static Animator()
		{
			EngineLoop.BeforeUpdate += Tick;
			EngineLoop.Resetting += () => ticking.Clear();
		}

		public AnimatorControllerParameter GetParameter(int index) { return Parameters[index]; }


		/// <summary>
		/// Always false in this stub, which has no transitions; in Unity this is true while a layer
		/// blends between states.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }

		#region Hashing

		// CRC-32 of the name, as a stable hash.
		public static int StringToHash(string name)
		{
			if (name == null) name = "";
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			int hash = (int)~crc;
			namesByHash[hash] = name;
			return hash;
		}

		#endregion
		#region Parameters

		AnimatorControllerParameter[] Parameters
		{
			get
			{
				if (parameters == null) parameters = new AnimatorControllerParameter[0];
				return parameters;
			}
		}

		AnimatorControllerParameter Find(int hash)
		{
			foreach (AnimatorControllerParameter parameter in Parameters)
				if (parameter != null && parameter.nameHash == hash) return parameter;
			return null;
		}

		void EnsureValues()
		{
			if (floats != null) return;
			floats = new Dictionary<int, float>();
			ints = new Dictionary<int, int>();
			bools = new Dictionary<int, bool>();
			setTriggers = new List<int>();
			foreach (AnimatorControllerParameter parameter in Parameters)
			{
				if (parameter == null) continue;
				int hash = parameter.nameHash;
				switch (parameter.type)
				{
					case AnimatorControllerParameterType.Float: floats[hash] = parameter.defaultFloat; break;
					case AnimatorControllerParameterType.Int: ints[hash] = parameter.defaultInt; break;
					case AnimatorControllerParameterType.Bool: bools[hash] = parameter.defaultBool; break;
					case AnimatorControllerParameterType.Trigger: bools[hash] = false; break;
				}
			}
		}

		// Adds a parameter the list does not have yet (the name is known if it was hashed by StringToHash).
		void Declare(int hash, AnimatorControllerParameterType type)
		{
			EnsureValues();
			if (Find(hash) != null) return;
			string name;
			namesByHash.TryGetValue(hash, out name);
			var added = new AnimatorControllerParameter { name = name ?? hash.ToString(), type = type };
			var list = new List<AnimatorControllerParameter>(Parameters);
			list.Add(added);
			parameters = list.ToArray();
		}

		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }

		public void SetFloat(int id, float value)
		{
			// A name the parameter list lacks becomes a new Float parameter here; Unity instead
			// logs a warning that the parameter does not exist and sets nothing.
			Declare(id, AnimatorControllerParameterType.Float);
			floats[id] = value;
		}

		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(id);
			float t = dampTime > 0f ? Mathf.Clamp01(deltaTime / dampTime) : 1f;
			SetFloat(id, current + (value - current) * t);
		}

		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

		public float GetFloat(int id)
		{
			EnsureValues();
			float value;
			return floats.TryGetValue(id, out value) ? value : 0f;
		}

		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }

		public void SetInteger(int id, int value)
		{
			Declare(id, AnimatorControllerParameterType.Int);
			ints[id] = value;
		}

		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

		public int GetInteger(int id)
		{
			EnsureValues();
			int value;
			return ints.TryGetValue(id, out value) ? value : 0;
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

		public void SetBool(int id, bool value)
		{
			Declare(id, AnimatorControllerParameterType.Bool);
			bools[id] = value;
		}

		// For a trigger this tells whether it is set (not yet used up by the next animator update).
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }

		public bool GetBool(int id)
		{
			EnsureValues();
			bool value;
			return bools.TryGetValue(id, out value) && value;
		}

		// A trigger stays set until the animator's next update (the next frame), which uses it up.
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

		public void SetTrigger(int id)
		{
			Declare(id, AnimatorControllerParameterType.Trigger);
			bools[id] = true;
			if (!setTriggers.Contains(id)) setTriggers.Add(id);
			StartTicking();
		}

		#endregion
		#region States

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (stateName == null) stateName = "";
			int dot = stateName.LastIndexOf('.');
			string shortName = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
			string fullPath = dot >= 0 ? stateName : LayerName(layer) + "." + stateName;
			// Any name is entered, even one with no matching state; Unity instead logs a warning
			// that the state could not be found and leaves the layer as it was.
			Enter(layer, StringToHash(shortName), StringToHash(fullPath), normalizedTime);
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			Enter(layer, stateNameHash, stateNameHash, normalizedTime);
		}

		static string LayerName(int layer)
		{
			return layer <= 0 ? "Base Layer" : "Layer " + layer;
		}

		void Enter(int layer, int shortNameHash, int fullPathHash, float normalizedTime)
		{
			if (layers == null) layers = new Dictionary<int, LayerState>();
			// A layer of -1 falls back to layer 0 here, whereas Unity plays the first layer that
			// holds the named state.
			if (layer < 0) layer = 0;
			LayerState state;
			layers.TryGetValue(layer, out state);
			bool same = state.shortNameHash == shortNameHash && state.fullPathHash == fullPathHash;
			state.shortNameHash = shortNameHash;
			state.fullPathHash = fullPathHash;
			// Like the engine: negative infinity keeps the time when the state is already playing.
			if (!float.IsNegativeInfinity(normalizedTime)) state.time = normalizedTime * StateLength;
			else if (!same) state.time = 0f;
			layers[layer] = state;
			StartTicking();
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var info = new AnimatorStateInfo();
			info.stateLength = StateLength;
			LayerState state;
			// A layer never played gives zero hashes and time here, while in Unity it reports the
			// controller's default state from the start.
			if (layers != null && layers.TryGetValue(layerIndex < 0 ? 0 : layerIndex, out state))
			{
				info.nameHash = state.shortNameHash;
				info.pathHash = state.fullPathHash;
				info.stateNormalizedTime = state.time / StateLength;
			}
			return info;
		}

		#endregion
		#region Frame

		void StartTicking()
		{
			if (!ticking.Contains(this)) ticking.Add(this);
		}

		static void Tick(float deltaTime)
		{
			ticking.RemoveAll(animator => animator == null);
			foreach (Animator animator in ticking.ToArray())
			{
				if (!animator.enabled || !animator.gameObject.activeInHierarchy) continue;
				if (animator.setTriggers != null)
				{
					// Every set trigger is cleared on this update whether or not anything used it;
					// in Unity a trigger stays set until a transition consumes it or ResetTrigger
					// clears it.
					foreach (int id in animator.setTriggers) animator.bools[id] = false;
					animator.setTriggers.Clear();
				}
				if (animator.layers != null)
					foreach (int layer in new List<int>(animator.layers.Keys))
					{
						LayerState state = animator.layers[layer];
						state.time += deltaTime * animator.speed;
						animator.layers[layer] = state;
					}
			}
		}

		#endregion
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
	}
}
