// Replacement for the maker's framework (elbeRo): asset verifier attributes (checked by an editor tool; no behaviour at run time).
using System;

namespace elbeRo.AssetVerifier.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyNotNullAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyNotNullOrEmptyAttribute : Attribute { }

	/// <summary>An array or list without null gaps.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyContiguousAttribute : Attribute { }

	/// <summary>A string field holding a loca id that the string tables contain.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyLocalizationAvailableAttribute : Attribute { }
}
