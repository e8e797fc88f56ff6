// Stand-in for the Soomla store: billing answers unpaid; only a test's GiveItem sets a balance.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	public static class SoomlaStore {
		internal static IStoreAssets assets;

		public static bool Initialized { get; private set; }

		public static bool Initialize(IStoreAssets storeAssets) {
			assets = storeAssets;
			Initialized = true;
			Debug.Log("SoomlaStore: initialized, assets version " + storeAssets.GetVersion());
			return true;
		}

		public static void StartIabServiceInBg() {
			Debug.Log("SoomlaStore: billing service started in background (stand-in, no market)");
		}

		public static void StopIabServiceInBg() {
			Debug.Log("SoomlaStore: billing service stopped");
		}

		// For tests: forget the assets, the balances and the event handlers.
		public static void ResetForTests() {
			assets = null;
			Initialized = false;
			StoreInventory.balances.Clear();
			StoreEvents.OnMarketPurchase = null;
			StoreEvents.OnMarketRefund = null;
			StoreEvents.OnRestoreTransactionsStarted = null;
		}
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketRefund;
		public static Action OnRestoreTransactionsStarted;
	}

	public static class StoreInfo {
		// The initialized assets' good or currency pack sold as this market product, else null.
		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId) {
			if (SoomlaStore.assets == null) return null;
			List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>(SoomlaStore.assets.GetGoods());
			items.AddRange(SoomlaStore.assets.GetCurrencyPacks());
			foreach (PurchasableVirtualItem item in items) {
				PurchaseWithMarket pwm = item.PurchaseType as PurchaseWithMarket;
				if (pwm != null && pwm.MarketItem != null && pwm.MarketItem.ProductId == productId) return item;
			}
			return null;
		}

		internal static PurchasableVirtualItem GetItemById(string itemId) {
			if (SoomlaStore.assets == null) return null;
			foreach (VirtualGood good in SoomlaStore.assets.GetGoods()) {
				if (good.ItemId == itemId) return good;
			}
			foreach (VirtualCurrencyPack pack in SoomlaStore.assets.GetCurrencyPacks()) {
				if (pack.ItemId == itemId) return pack;
			}
			return null;
		}
	}

	public static class StoreInventory {
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId) {
			int balance;
			return balances.TryGetValue(itemId, out balance) ? balance : 0;
		}

		// The billing stand-in answers unpaid: no balance change, no event.
		public static void BuyItem(string itemId) {
			Debug.Log("StoreInventory: purchase of " + itemId + " not completed (billing stand-in, unpaid)");
		}

		// Test only: only a test's own call may set a balance; raises OnMarketPurchase with the item
		// (null when the initialized assets do not hold it).
		public static void GiveItem(string itemId, int amount) {
			balances[itemId] = amount;
			PurchasableVirtualItem item = StoreInfo.GetItemById(itemId);
			if (StoreEvents.OnMarketPurchase != null) {
				StoreEvents.OnMarketPurchase(item, string.Empty, new Dictionary<string, string>());
			}
		}
	}
}
