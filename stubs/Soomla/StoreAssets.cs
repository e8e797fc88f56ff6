// Stand-in for the Soomla store's asset types: the items a game's IStoreAssets describes.
using System.Collections.Generic;

namespace Soomla.Store {
	// What the game's store definitions provide to SoomlaStore.Initialize.
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class VirtualItem {
		public string Name;
		public string Description;
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId) {
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public abstract class PurchaseType {
	}

	// Bought with real money through a market product.
	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price) {
			MarketItem = new MarketItem(productId, price);
		}

		public PurchaseWithMarket(MarketItem marketItem) {
			MarketItem = marketItem;
		}
	}

	public class MarketItem {
		public string ProductId;
		public double Price;
		// Filled by the market's answer; there is no market here, so it stays empty and the game
		// shows its own default price.
		public string MarketPriceAndCurrency = string.Empty;

		public MarketItem(string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) {
		}
	}

	// A good bought once and kept for good.
	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) {
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId) {
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualCategory {
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds) {
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}
}
