// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the products it is
// given.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { NoProductsAvailable }

    public class Product
    {
        public string id { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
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
            public ProductCollection products { get; internal set; }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.m_Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            // Calls the listener at once, inside Initialize; Unity IAP answers later, after the
            // store replies, so only here is m_Controller set as soon as Init returns.
            listener.OnInitialized(new Store { products = new ProductCollection { all = builder.m_Products.ToArray() } });
        }
    }
}
