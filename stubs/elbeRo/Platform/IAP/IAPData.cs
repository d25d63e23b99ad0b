// Replacement for the maker's framework (elbeRo): the store's data for one product.
namespace elbeRo.Platform.IAP
{
	public class IAPData
	{
		public string sku;
		public string title;
		public string description;
		// The price as the store shows it, e.g. "0,99 €".
		public string price;
		// The price as a number string, e.g. "0.99".
		public string priceValue;
		public string currencyCode;
	}
}
