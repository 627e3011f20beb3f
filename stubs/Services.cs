// Stand-in for Unity's billing (UnityEngine.Purchasing) and ads (UnityEngine.Advertisements)
// services, not the real ones: the store initialises with the configured products and answers
// every purchase unpaid unless a test's own call set StandInStore.paid; an ad is always ready and
// reports itself watched to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Each product added to the builder becomes purchasable once Initialize hands one store object
	/// to the listener as both controller and extension provider; the static paid flag decides
	/// between ProcessPurchase and OnPurchaseFailed.
	/// </summary>
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		internal List<Product> m_Products = new List<Product>();

		public Product WithID(string id) { return m_Products.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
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

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> m_Products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_Products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
			return this;
		}
	}

	/// <summary>
	/// The stand-in store. Nothing but a test's own call sets it paid.
	/// </summary>
	public class StandInStore : IStoreController, IExtensionProvider
	{
		public static bool paid;

		IStoreListener m_Listener;
		ProductCollection m_Products = new ProductCollection();

		internal StandInStore(IStoreListener listener, ConfigurationBuilder builder)
		{
			m_Listener = listener;
			foreach (ProductDefinition definition in builder.m_Products)
			{
				m_Products.m_Products.Add(new Product { definition = definition, availableToPurchase = true });
			}
		}

		public ProductCollection products { get { return m_Products; } }

		public void InitiatePurchase(Product product)
		{
			if (paid)
			{
				m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
			else
			{
				m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public T GetExtension<T>() where T : IStoreExtension { return default(T); }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore store = new StandInStore(listener, builder);
			// The listener is initialised synchronously inside this call, whereas Unity's
			// OnInitialized arrives later, after the store answers.
			listener.OnInitialized(store, store);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
