// Replacement for the maker's framework (elbeRo): deep copy of serializable objects.
using elbeRo.Serialization;

namespace elbeRo.Extensions
{
	public static class ObjectExtension
	{
		/// <summary>A deep copy made by a round trip through the DataContract serializer (what a save would keep).</summary>
		public static T Clone<T>(this T source) where T : class
		{
			if (source == null) return null;
			return (T)DataContractText.Deserialize(DataContractText.Serialize(source), source.GetType());
		}
	}
}
