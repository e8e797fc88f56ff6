using Soomla.Store;

/// <summary>
/// The game's store: chapter 2 is one lifetime item, "chapter_1", bought with the market product
/// of the same id.
/// </summary>
public class SA_StoreDefinitions : IStoreAssets {

	public const string CHAPTER_1_PRODUCT_ID = "chapter_1";
	public const double CHAPTER_1_PRICE = 1.08;

	public static LifetimeVG CHAPTER_1 = new LifetimeVG(
		"Chapter 2",
		"Unlocks the levels of chapter 2",
		CHAPTER_1_PRODUCT_ID,
		new PurchaseWithMarket(CHAPTER_1_PRODUCT_ID, CHAPTER_1_PRICE));

	public int GetVersion() {
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] {};
	}

	public VirtualGood[] GetGoods() {
		return new VirtualGood[] { CHAPTER_1 };
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {};
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] {};
	}
}
