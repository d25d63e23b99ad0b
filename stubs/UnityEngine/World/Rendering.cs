// Stand-in for the Unity engine: renderers, materials and meshes as plain data (nothing is drawn).
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Mesh : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		// The materials the prefab gives; `materials` turns them into this renderer's own copies on first use.
		public Material[] sharedMaterials = new Material[0];

		[NonSerialized] bool ownMaterials;

		// No mesh data here: the bounds are the point where the renderer stands.
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material[] materials
		{
			get
			{
				MakeOwnMaterials();
				return (Material[])Shared.Clone();
			}
		}

		Material[] Shared
		{
			get
			{
				if (sharedMaterials == null) sharedMaterials = new Material[0];
				return sharedMaterials;
			}
		}

		// Like the engine: the first read of materials gives this renderer copies of the shared ones.
		void MakeOwnMaterials()
		{
			if (ownMaterials) return;
			ownMaterials = true;
			Material[] own = (Material[])Shared.Clone();
			for (int i = 0; i < own.Length; i++)
			{
				if (!own[i]) continue;
				Material copy = new Material(own[i]);
				copy.name = own[i].name + " (Instance)";
				own[i] = copy;
			}
			sharedMaterials = own;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}
}
