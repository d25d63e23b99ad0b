// Replacement for the maker's framework (elbeRo): saved collections of records, keyed by the record's Guid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using elbeRo.Serialization;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>Records by Guid, in the order they were added; saved through the DataContract attributes.</summary>
	[Serializable]
	[DataContract]
	public class RuntimeDatabase<T> : IEnumerable<T> where T : SerializedUnique
	{
		[SerializeField]
		[DataMember]
		protected Dictionary<string, T> records = new Dictionary<string, T>();

		public RuntimeDatabase()
		{
		}

		/// <summary>A new database holding the same records as rhs.</summary>
		public RuntimeDatabase(RuntimeDatabase<T> rhs)
		{
			if (rhs != null && rhs.records != null)
			{
				records = new Dictionary<string, T>(rhs.records);
			}
		}

		[IgnoreDataMember]
		public int Count
		{
			get { return records.Count; }
		}

		/// <summary>Adds the record under its Guid; false when it is null or that Guid is taken already.</summary>
		public virtual bool Add(T record)
		{
			if (record == null || records.ContainsKey(record.Guid)) return false;

			records.Add(record.Guid, record);
			return true;
		}

		public virtual bool Remove(T record)
		{
			return record != null && records.Remove(record.Guid);
		}

		public virtual int CountAll(Predicate<T> predicate)
		{
			int count = 0;
			foreach (T record in records.Values)
			{
				if (predicate(record)) count++;
			}
			return count;
		}

		public T FindFirst(Predicate<T> predicate)
		{
			foreach (T record in records.Values)
			{
				if (predicate(record)) return record;
			}
			return null;
		}

		public List<T> FindAll(Predicate<T> predicate)
		{
			List<T> result = new List<T>();
			foreach (T record in records.Values)
			{
				if (predicate(record)) result.Add(record);
			}
			return result;
		}

		public T GetByGUID(string guid)
		{
			T record;
			return guid != null && records.TryGetValue(guid, out record) ? record : null;
		}

		public void ForEach(Action<T> action)
		{
			foreach (T record in new List<T>(records.Values))
			{
				action(record);
			}
		}

		public void Clear()
		{
			records.Clear();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return records.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			if (records == null) records = new Dictionary<string, T>();
		}
	}
}
