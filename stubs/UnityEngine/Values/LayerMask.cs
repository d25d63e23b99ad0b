// Stand-in for the Unity engine: LayerMask (a bit per layer) and the table of layer names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Unity's builtin layers; a project's own layers are added through Register.
		static readonly string[] layerNames = CreateBuiltinNames();

		static string[] CreateBuiltinNames()
		{
			string[] names = new string[32];
			for (int i = 0; i < names.Length; i++) names[i] = "";
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}

		[SerializeField] int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}

		public static void Register(int layer, string layerName)
		{
			if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException("layer");
			layerNames[layer] = layerName;
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < layerNames.Length; i++)
			{
				if (layerNames[i] == layerName) return i;
			}
			return -1;
		}
	}
}
