// Replacement for the maker's framework (elbeRo): assets with a unique id, references to them by id, and asset databases.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using elbeRo.Attributes;
using UnityEngine;

namespace elbeRo.Database
{
	public interface IIdAsset
	{
		string Id { get; }
	}

	/// <summary>A ScriptableObject with a unique id (a GUID string set in the data).</summary>
	public abstract class IdAsset : ScriptableObject, IIdAsset
	{
		public static readonly string InvalidId = null;

		[SerializeField]
		[Guid]
		private string id = InvalidId;

		public string Id
		{
			get { return id; }
		}
	}

	/// <summary>A saved reference to an asset: keeps the asset's id and finds the asset again through the RuntimeDatabaseManager.</summary>
	[Serializable]
	[DataContract]
	public struct AssetRef<T> where T : class, IIdAsset
	{
		[SerializeField]
		[DataMember]
		private string id;

		public AssetRef(T asset)
		{
			id = asset != null ? asset.Id : IdAsset.InvalidId;
		}

		public string Id
		{
			get { return id; }
		}

		public T Asset
		{
			get
			{
				T asset;
				return !string.IsNullOrEmpty(id) && RuntimeDatabaseManager.TryGetAsset(id, out asset) ? asset : null;
			}
		}

		public static implicit operator AssetRef<T>(T asset)
		{
			return new AssetRef<T>(asset);
		}

		public static implicit operator T(AssetRef<T> reference)
		{
			return reference.Asset;
		}
	}

	/// <summary>
	/// An asset listing the assets of one type, in order. Data: {"$type": "&lt;database type&gt;", "assets": ["&lt;Resources path&gt;", ...], ...}.
	/// </summary>
	public abstract class AbstractGenericObjectDatabase<T> : ScriptableObject, IEnumerable<T> where T : class, IIdAsset
	{
		[SerializeField]
		protected List<T> assets = new List<T>();

		public int GetAssetCount()
		{
			return assets.Count;
		}

		public T GetAssetAt(int index)
		{
			return assets[index];
		}

		public T FindFirst(Predicate<T> predicate)
		{
			for (int i = 0; i < assets.Count; i++)
			{
				T asset = assets[i];
				if (asset != null && predicate(asset)) return asset;
			}
			return null;
		}

		public List<IIdAsset> FindAll(Predicate<IIdAsset> predicate)
		{
			List<IIdAsset> result = new List<IIdAsset>();
			for (int i = 0; i < assets.Count; i++)
			{
				T asset = assets[i];
				if (asset != null && predicate(asset)) result.Add(asset);
			}
			return result;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return assets.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
