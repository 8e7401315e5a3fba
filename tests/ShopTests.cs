// Real-money shops (NativeManager -> InAppPurchaser -> billing) and the reward videos (ADManager), in the Main scene.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Dispose runs after every test, putting UnityPurchasing.answerPaid back to false so a paid test
/// leaves later ones unpaid.
/// </summary>
public class ShopTests : IDisposable {

	static readonly string[] keys = { "myGold", "myItem_0", "myItem_1", "myItem_2", "myItem_3" };

	// No gold and no items saved, then the Main scene.
	public ShopTests() {
		PlayerPrefs.DeleteAll();
		foreach( string k in keys ) PlayerPrefs.SetInt(k, 0);
		World.Load("Main", false);
	}
	public void Dispose() { UnityPurchasing.answerPaid = false; }

	/// <summary>
	/// Goods reads the in-memory values and Saved the same keys from PlayerPrefs, in keys order, so
	/// comparing them checks that a purchase was also saved.
	/// </summary>
	static int[] Goods() { return new[] { Vars.myGold, Vars.myItem_0, Vars.myItem_1, Vars.myItem_2, Vars.myItem_3 }; }
	static int[] Saved() { return Array.ConvertAll(keys, k => PlayerPrefs.GetInt(k)); }
	static bool Active(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// The localization key of the complete popup's text tells which answer a purchase got.
	/// </summary>
	static string Answer() { return World.Find<UILocalize>("completeTxt").key; }

	static void BuyGold(int pack) {
		World.Send("Panel_TopUI", "goldShop", "goldBtn");
		Engine.Run(0.3f);
		World.Send("Panel_shop", "buyGold", "goldBtn_" + pack);
	}

	static void BuyItem(int pack) {
		World.Send("Panel_MainUI", "item", "shopBtn");
		Engine.Run(0.8f);
		World.Send("Panel_Shop_Item", "selectItem", "itm" + pack);
	}

	[Fact]
	public void UnpaidPurchaseShowsBuyFailedAndCreditsNothing() {
		// Without a paid answer the billing request is still sent, yet the loading panel closes
		// and the popup reads buyfailed.
		BuyGold(6);
		Assert.Contains("billing: " + InAppPurchaser.productId6, Engine.Lines);
		Assert.False(Active("Panel_loading"));
		Assert.Equal("buyfailed", Answer());
		World.Send("MenuManager", "closeComplete");
		BuyItem(4);
		Assert.False(Active("Panel_loading"));
		Assert.Equal("buyfailed", Answer());
		// new int[5] is all zeros: nothing credited in memory or saved.
		Assert.Equal(new int[5], Goods());
		Assert.Equal(new int[5], Saved());
	}

	[Fact]
	public void PaidPurchaseCreditsExactlyItsPackOnce() {
		UnityPurchasing.answerPaid = true;
		BuyGold(3);
		Assert.Equal("buycomplete", Answer());
		// Gold pack 3 adds 130 gold; item pack 4 then adds 10, 5 and 5 of items 1 to 3, and
		// nothing else.
		Assert.Equal(new[] { 130, 0, 0, 0, 0 }, Goods());
		World.Send("MenuManager", "closeComplete");
		World.Send("MenuManager", "closeShop");
		BuyItem(4);
		Assert.Equal("buycomplete", Answer());
		Assert.Equal(new[] { 130, 0, 10, 5, 5 }, Goods());
		Assert.Equal(Goods(), Saved());
	}

	[Fact]
	public void AdColonyVideoPaysOneGoldOnceAndClearsTheSpentAd() {
		World.Load("Main", false);   // a second visit: the first ADManager's handlers stay with the SDK
		Engine.Run(2.5f);
		Assert.True(Active("videoBtn"));
		World.Send("MenuManager", "showPlayVideo");
		Engine.Run(0.5f);
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Goods());
		Assert.Equal(Goods(), Saved());
		// The video pays 1 gold, clears the spent ad and hides the button, which is back 2.5
		// seconds later.
		Assert.Null(ADManager.GetInstance._ad);
		Assert.False(Active("videoBtn"));
		Engine.Run(2.5f);
		Assert.True(Active("videoBtn"));
	}

	[Fact]
	public void UnityAdsVideoInTheHeartShopAddsAHeart() {
		// A second passes before the heart shop opens, and the assertion below requires its ad
		// button to be active by then.
		Engine.Run(1f);
		World.Send("Panel_TopUI", "heartShop", "heartBtn");
		Engine.Run(0.3f);
		Assert.True(Active("adBtn"));
		int hearts = Vars.myHeart;
		World.Send("Panel_shop", "OnShowAD");
		Assert.Equal(hearts + 1, Vars.myHeart);
		Assert.Equal(Vars.myHeart, PlayerPrefs.GetInt("myHeart"));
		Assert.True(Active("Panel_gift"));
	}
}
