/*
 * Starts real-money purchases through InAppPurchaser and hands a completed one back to the panel
 * that asked, by SendMessage("buyGoldComplete") or SendMessage("buyItemComplete"); that panel knows
 * which pack it bought. Gold packs 1-6 are productId1-6, item packs 1-4 are productId7-10. A failed
 * purchase never reaches here: InAppPurchaser hides the loading panel and shows the failed popup.
 */
using UnityEngine;

public class NativeManager : Singleton<NativeManager> {

	string[] goldProducts = { InAppPurchaser.productId1, InAppPurchaser.productId2, InAppPurchaser.productId3,
		InAppPurchaser.productId4, InAppPurchaser.productId5, InAppPurchaser.productId6 };
	string[] itemProducts = { InAppPurchaser.productId7, InAppPurchaser.productId8, InAppPurchaser.productId9,
		InAppPurchaser.productId10 };

	GameObject buyer;

	public void buyGold (int pack, GameObject caller) {
		buyer = caller;
		Singleton<InAppPurchaser>.Instance.BuyProductID(goldProducts[pack - 1]);
	}

	public void buyItem (int pack, GameObject caller) {
		buyer = caller;
		Singleton<InAppPurchaser>.Instance.BuyProductID(itemProducts[pack - 1]);
	}

	public void buyGoldComplete () {
		if(buyer != null)
			buyer.SendMessage("buyGoldComplete");
	}

	public void buyItemComplete () {
		if(buyer != null)
			buyer.SendMessage("buyItemComplete");
	}
}
