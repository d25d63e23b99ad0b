// Stand-in for the $1 unistroke gesture recognizer: the results of one recognition, best first.
using System.Collections.Generic;

namespace OneDollar
{
	public class NBestList
	{
		private readonly List<KeyValuePair<string, float>> results = new List<KeyValuePair<string, float>>();

		// The best match's name; empty when nothing was compared.
		public string Name
		{
			get { return results.Count > 0 ? results[0].Key : string.Empty; }
		}

		internal void AddResult(string name, float score)
		{
			results.Add(new KeyValuePair<string, float>(name, score));
			results.Sort((a, b) => b.Value.CompareTo(a.Value));
		}
	}
}
