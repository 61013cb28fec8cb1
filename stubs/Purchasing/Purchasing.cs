// Stand-in for Unity IAP (billing): the store knows the products the builder names and answers a
// purchase unpaid, unless a test's own call has set Stubs.Store.pays. Restores answer "nothing".
using System;
using System.Collections.Generic;
using Stubs;

namespace Stubs
{
	/// <summary>The store stand-in's one switch; only a test sets it.</summary>
	public static class Store
	{
		public static bool pays;
		static Store() { Player.onReset += () => pays = false; }
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			// Every product gets this same price string, whereas a real store returns each
			// product's localized price from its catalogue.
			products.Add(new Product(id, "€2.99"));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		internal Product(string id, string price)
		{
			definition = new ProductDefinition { id = id, storeSpecificId = id };
			metadata = new ProductMetadata { localizedPriceString = price };
		}

		/// <summary>
		/// Always true here, whereas the real store reports a product it could not fetch as
		/// unavailable.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
	}

	public class ProductCollection
	{
		internal ProductCollection(List<Product> list) { all = list.ToArray(); }

		public Product[] all { get; }

		public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public static class UnityPurchasing
	{
		/// <summary>Answers OnInitialized on the next frame, as a store would after its round trip.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController store = new StoreController(listener, new ProductCollection(builder.products));
			Player.onUpdateOnce(() => listener.OnInitialized(store, store));
		}
	}

	class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;

		public StoreController(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

		public ProductCollection products { get; }

		/// <summary>Unpaid unless a test has set Store.pays; the answer comes on the next frame.</summary>
		public void InitiatePurchase(Product product)
		{
			if (Store.pays) Player.onUpdateOnce(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
			else Player.onUpdateOnce(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
		}

		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		/// <summary>The store holds no earlier purchases to restore.</summary>
		public void RestoreTransactions(Action<bool> callback) { Player.onUpdateOnce(() => callback(true)); }
	}
}
