/*
 * Sells ten consumable products through Unity IAP and reports each purchase result back to the
 * game UI. InitializePurchasing registers the products and starts the store; the store calls
 * OnInitialized, which fills the static controller and extension provider. BuyProductID can only
 * start a purchase after that. When a purchase succeeds, ProcessPurchase credits it through
 * NativeManager. Every failure path, whether a missing product, a store that is not ready, an
 * exception or OnPurchaseFailed, goes to PurchasFailPopup, which hides the loading panel and shows
 * the failed message in whichever scene is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;


public class InAppPurchaser : Singleton<InAppPurchaser>, IStoreListener {

	public const string productId1 = "000001";
	public const string productId2 = "000002";
	public const string productId3 = "000003";
	public const string productId4 = "000004";
	public const string productId5 = "000005";
	public const string productId6 = "000006";
	public const string productId7 = "000007";
	public const string productId8 = "000008";
	public const string productId9 = "000009";
	public const string productId10 = "000010";
	
	/// <summary>
	/// These fields are static, so the store handles outlive any one instance. Both are set
	/// together in OnInitialized and stay null until the store reports success, which is what
	/// IsInitialized checks.
	/// </summary>
	private static IStoreController storeController;
	private static IExtensionProvider extensionProvider;
	private static System.Action<bool> pt;
	private static Dictionary<string,int> pu;

	private void Start() 
	{
		// Keeps this listener object alive across scene loads, so store callbacks still arrive
		// after the scene changes from the menu to gameplay and back.
		DontDestroyOnLoad(gameObject);
	}

	// IAPサービスの初期化用メソッド
	private bool IsInitialized()
	{
		// If we have already connected to Purchasing ...
		return storeController != null && extensionProvider != null;
	}

	public void InitializePurchasing () 
	{
		// This guard makes repeat calls harmless once the store is ready, so a caller can invoke
		// this on every scene start.
		if (IsInitialized()) { return; }

		var module = StandardPurchasingModule.Instance();	
		// Ten consumables are registered below, and each uses the same ID string on both the Apple
		// and Google stores.
		var builder = ConfigurationBuilder.Instance (module);	

		// 製品IDを登録します。
		builder.AddProduct(productId1, ProductType.Consumable, new IDs
	                   {
			{ productId1, AppleAppStore.Name },
			{ productId1, GooglePlay.Name },
		});
		builder.AddProduct(productId2, ProductType.Consumable, new IDs
	                   {
			{ productId2, AppleAppStore.Name },
			{ productId2, GooglePlay.Name },
		});
		builder.AddProduct(productId3, ProductType.Consumable, new IDs
	                   {
			{ productId3, AppleAppStore.Name },
			{ productId3, GooglePlay.Name },
		});
		builder.AddProduct(productId4, ProductType.Consumable, new IDs
	                   {
			{ productId4, AppleAppStore.Name },
			{ productId4, GooglePlay.Name },
		});
		builder.AddProduct(productId5, ProductType.Consumable, new IDs
	                   {
			{ productId5, AppleAppStore.Name },
			{ productId5, GooglePlay.Name },
		});
		builder.AddProduct(productId6, ProductType.Consumable, new IDs
	                   {
			{ productId6, AppleAppStore.Name },
			{ productId6, GooglePlay.Name },
		});
		builder.AddProduct(productId7, ProductType.Consumable, new IDs
	                   {
			{ productId7, AppleAppStore.Name },
			{ productId7, GooglePlay.Name },
		});
		builder.AddProduct(productId8, ProductType.Consumable, new IDs
	                   {
			{ productId8, AppleAppStore.Name },
			{ productId8, GooglePlay.Name },
		});
		builder.AddProduct(productId9, ProductType.Consumable, new IDs
	                   {
			{ productId9, AppleAppStore.Name },
			{ productId9, GooglePlay.Name },
		});
		builder.AddProduct(productId10, ProductType.Consumable, new IDs
	                   {
			{ productId10, AppleAppStore.Name },
			{ productId10, GooglePlay.Name },
		});

		// Initialization is asynchronous: the result arrives later through OnInitialized or
		// OnInitializeFailed, and BuyProductID reports failure until the success callback has run.
		UnityPurchasing.Initialize(this, builder);
	}

	// ユーザーの購入処理中に呼ばれます。
	public void BuyProductID(string productId)
	{
		// Every path that cannot start a purchase, including an exception thrown by the store,
		// ends in the same failure popup.
		try
		{
			// If the stores throw an unexpected exception, use try..catch to protect my logic here.
			if (IsInitialized())
			{
				// Lookup the product.
				Product product = storeController.products.WithID(productId);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					// Nothing is credited here; the outcome arrives later through ProcessPurchase
					// on success or OnPurchaseFailed otherwise.
					storeController.InitiatePurchase(product);
				}
				else // ストアにないので失敗ポップアップを表示します。
				{
					PurchasFailPopup();
				}
			}
			else
			{
				PurchasFailPopup();
			}
		}
		catch (System.Exception) 
		{
			PurchasFailPopup();
		}
	}

	// 購入の復元（Apple のみ）
	public void RestorePurchase()
	{
		if (!IsInitialized()) { return; }

		// Restoring only runs on iPhone and macOS players; on any other platform the call returns
		// without doing anything.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			var apple = extensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((bool result) => { });
		}
	}

	public void OnInitialized (IStoreController sc, IExtensionProvider ep) 
	{
		storeController = sc;
		extensionProvider = ep;
	}
                
	public void OnInitializeFailed (InitializationFailureReason reason) 
	{
		
	}

	//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
	// 購入トランザクション完了後, 購入検証のために呼び出される。
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) 
	{
		// IDs 1 to 6 credit gold and IDs 7 to 10 credit an item through NativeManager. An ID not
		// listed here matches no case and credits nothing.
		switch ( args.purchasedProduct.definition.id )
		{
		case productId1:
			Singleton<NativeManager>.Instance.buyGoldComplete();
			break;
		case productId2:
			Singleton<NativeManager>.Instance.buyGoldComplete();
			break;
		case productId3:
			Singleton<NativeManager>.Instance.buyGoldComplete();
			break;
		case productId4:
			Singleton<NativeManager>.Instance.buyGoldComplete();
			break;
		case productId5:
			Singleton<NativeManager>.Instance.buyGoldComplete();
			break;
		case productId6:
			Singleton<NativeManager>.Instance.buyGoldComplete();
			break;
		case productId7:
			Singleton<NativeManager>.Instance.buyItemComplete();
			break;
		case productId8:
			Singleton<NativeManager>.Instance.buyItemComplete();
			break;
		case productId9:
			Singleton<NativeManager>.Instance.buyItemComplete();
			break;
		case productId10:
			Singleton<NativeManager>.Instance.buyItemComplete();
			break;
		}
		// Complete is returned for every ID, so Unity IAP treats the transaction as finished right
		// away; the crediting above has to be done by the time this returns.
		return PurchaseProcessingResult.Complete;
	}

	//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
	// 購入失敗関連処理
	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) 
	{
		PurchasFailPopup();
	}

	private void PurchasFailPopup() {
		// The loaded scene name decides which UI owns the loading and popup panels, and any scene
		// other than GamePlay is expected to contain a MenuManager. The code 2 makes
		// MenuManager.showComplete pick the "buyfailed" text.
		if(Application.loadedLevelName.Equals("GamePlay")) {
			FindObjectOfType<Panel_GameUI>().hideLoading();
			FindObjectOfType<Panel_GameUI>().SendMessage("showComplete", 2);
		}
		else {
			FindObjectOfType<MenuManager>().hideLoading();
			FindObjectOfType<MenuManager>().SendMessage("showComplete", 2);
		}
	}
}
