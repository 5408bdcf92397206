// Stand-in for Unity IAP (billing, not rebuilt; not its code): the store initialises with the products
// it is given and every purchase comes back unpaid (failed). Only a test's own call to
// UnityPurchasing.PayNextPurchaseForTest makes the next one paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending,
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		PaymentDeclined,
		UserCancelled,
		Unknown,
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown,
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product> ();

		public Product WithID (string id)
		{
			return all.FirstOrDefault (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase (Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed (InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);

		void OnPurchaseFailed (Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance ()
		{
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module)
		{
			return new ConfigurationBuilder ();
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			products.all.Add (new Product { definition = new ProductDefinition { id = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool payNext;

		/// <summary>For a test only: the next purchase is paid.</summary>
		public static void PayNextPurchaseForTest ()
		{
			payNext = true;
		}

		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase (Product product)
			{
				bool paid = payNext;
				payNext = false;
				// The listener's returned PurchaseProcessingResult is ignored here; in Unity IAP,
				// Pending keeps the purchase unfinished until it is confirmed.
				if (paid) listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = builder.products };
			// OnInitialized runs at once, before Initialize returns, and OnInitializeFailed is
			// never called; Unity IAP reports later and can fail.
			listener.OnInitialized (store, store);
		}
	}
}
