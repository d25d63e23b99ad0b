// Replacement for the maker's framework (elbeRo): picking items at random by weight.
using System.Collections.Generic;

namespace elbeRo.Math
{
	public interface IHasRandomWeight
	{
		float RandomWeight { get; }
	}

	/// <summary>
	/// Items with weights; GetItem(r) with r in [0, 1) picks the item whose share of the total weight covers r
	/// (items in the given order, weights not above zero never picked).
	/// </summary>
	public class WeightedRandomList<T> where T : IHasRandomWeight
	{
		private readonly List<T> items;

		public WeightedRandomList(IEnumerable<T> items)
		{
			this.items = items != null ? new List<T>(items) : new List<T>();
		}

		public T GetItem(float random01)
		{
			int index = IndexOf(random01);
			return index >= 0 ? items[index] : default(T);
		}

		/// <summary>Like GetItem, and the item is taken out of the list.</summary>
		public T GetAndRemoveItem(float random01)
		{
			int index = IndexOf(random01);
			if (index < 0) return default(T);

			T item = items[index];
			items.RemoveAt(index);
			return item;
		}

		private int IndexOf(float random01)
		{
			float total = 0f;
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i] != null && items[i].RandomWeight > 0f) total += items[i].RandomWeight;
			}
			if (total <= 0f) return items.Count > 0 ? 0 : -1;

			float target = UnityEngine.Mathf.Clamp01(random01) * total;
			int last = -1;
			float sum = 0f;
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i] == null || items[i].RandomWeight <= 0f) continue;
				sum += items[i].RandomWeight;
				last = i;
				if (target < sum) return i;
			}
			return last;
		}
	}
}
