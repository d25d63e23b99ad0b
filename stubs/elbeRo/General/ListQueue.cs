// Replacement for the maker's framework (elbeRo): a first-in first-out queue kept in a list.
using System.Collections.Generic;

namespace elbeRo.General
{
	public class ListQueue<T>
	{
		private readonly List<T> items = new List<T>();

		public int Count
		{
			get { return items.Count; }
		}

		public void Enqueue(T item)
		{
			items.Add(item);
		}

		/// <summary>The oldest item, taken out of the queue.</summary>
		public T Dequeue()
		{
			T item = items[0];
			items.RemoveAt(0);
			return item;
		}

		public void Clear()
		{
			items.Clear();
		}
	}
}
