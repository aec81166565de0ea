// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the products it is
// given and answers every purchase unpaid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { PaymentDeclined }

    public class Product
    {
        public string id { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.id == id); }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> m_Products = new List<Product>();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.Add(new Product { id = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        class Store : IStoreController
        {
            internal IStoreListener m_Listener;
            public ProductCollection products { get; internal set; }
            /// <summary>No payment is ever made here.</summary>
            public void InitiatePurchase(string productId)
            {
                m_Listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.m_Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(new Store { m_Listener = listener, products = new ProductCollection { all = builder.m_Products.ToArray() } });
        }
    }
}
