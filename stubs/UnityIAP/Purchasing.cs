// Stand-in for the Unity IAP plug-in (UnityEngine.Purchasing): a store that lists the products and answers every purchase unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }

	public class AppleAppStore { public const string Name = "AppleAppStore"; }
	public class GooglePlay { public const string Name = "GooglePlay"; }

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores) ids.Add(new KeyValuePair<string, string>(store, id));
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		/// <summary>
		/// AddProduct keeps only the id and ignores the product type and store IDs, whereas Unity
		/// IAP records both in the definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		internal ProductDefinition(string id) { this.id = id; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		/// <summary>
		/// This is fixed true in this stub, while Unity IAP takes it from the store's product
		/// metadata.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		internal Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		readonly List<Product> all = new List<Product>();
		internal ProductCollection(IEnumerable<ProductDefinition> defs) { foreach (var d in defs) all.Add(new Product(d)); }

		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public static class UnityPurchasing
	{
		// Only the tests may switch the store to answer paid.
		internal static bool answerPaid;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, new ProductCollection(builder.products));
			// Initialization finishes synchronously inside Initialize here, while Unity IAP calls
			// OnInitialized later, once the store has answered.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				Engine.Log("billing: " + product.definition.id);
				if (answerPaid) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			// Nothing was ever bought, so nothing comes back.
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}
