// Stand-in for Unity IAP (UnityEngine.Purchasing). There is no app store here: the controller
// lists the products the builder holds, with the id as title and the rest empty, and answers
// every purchase unpaid. Only a test's own call to AprobarSiguienteCompra lets one purchase
// through to ProcessPurchase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider { }
	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> ids = new List<string>();
		public static ConfigurationBuilder Instance(IPurchasingModule modulo) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType tipo) { ids.Add(id); return this; }
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class ProductMetadata
	{
		public string localizedTitle = string.Empty;
		public string localizedDescription = string.Empty;
		public string localizedPriceString = string.Empty;
		public string isoCurrencyCode = string.Empty;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true;
		public Product(string id)
		{
			definition = new ProductDefinition { id = id, storeSpecificId = id };
			metadata = new ProductMetadata { localizedTitle = id };
		}
	}

	public class ProductCollection
	{
		internal readonly List<Product> todos = new List<Product>();
		public Product WithID(string id) { return todos.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
		public PurchaseEventArgs(Product producto) { purchasedProduct = producto; }
	}

	internal class Extensiones : IExtensionProvider { }

	public static class UnityPurchasing
	{
		internal static Controlador controlador;
		private static bool aprobarSiguiente;

		public static void Initialize(IStoreListener oyente, ConfigurationBuilder builder)
		{
			controlador = new Controlador { oyente = oyente };
			controlador.products.todos.AddRange(builder.ids.Select(id => new Product(id)));
			oyente.OnInitialized(controlador, new Extensiones());
		}

		/// <summary>For tests only: the next purchase goes through as paid.</summary>
		public static void AprobarSiguienteCompra() { aprobarSiguiente = true; }

		internal class Controlador : IStoreController
		{
			internal IStoreListener oyente;
			public ProductCollection products { get; } = new ProductCollection();
			public void InitiatePurchase(Product producto)
			{
				if (aprobarSiguiente) { aprobarSiguiente = false; oyente.ProcessPurchase(new PurchaseEventArgs(producto)); }
				else oyente.OnPurchaseFailed(producto, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}

	/// <summary>The store button: fills the Unity UI texts wired to it from its product once the store has it.</summary>
	public class IAPButton : MonoBehaviour
	{
		public string productId;
		public UI.Text titleText;
		public UI.Text descriptionText;
		public UI.Text priceText;
		public UI.Text currencyText;

		void Update()
		{
			Product p = IAPButtonStoreManager.Instance.GetProduct(productId);
			if (p == null) return;
			titleText.text = p.metadata.localizedTitle;
			descriptionText.text = p.metadata.localizedDescription;
			priceText.text = p.metadata.localizedPriceString;
			currencyText.text = p.metadata.isoCurrencyCode;
		}

		public class IAPButtonStoreManager
		{
			public static IAPButtonStoreManager Instance { get; } = new IAPButtonStoreManager();
			/// <summary>Null until the store is initialized or when it lacks the product.</summary>
			public Product GetProduct(string id) { return UnityPurchasing.controlador?.products.WithID(id); }
		}
	}
}
