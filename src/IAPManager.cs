/*
 * Lazily created single store link that registers every ProductName value with Unity IAP as a
 * consumable. It keeps the controller once the store reports success; m_Controller stays null
 * before that and after a failure.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's link to the store, started by IAPLoading.
/// </summary>
public class IAPManager : IStoreListener
{
    private static IAPManager m_Instance;

    public static IAPManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new IAPManager();
            }
            return m_Instance;
        }
    }

    public IStoreController m_Controller;

    /// <summary>
    /// Initialises the store with every product of ProductName.
    /// </summary>
    public void Init()
    {
        ConfigurationBuilder builder = new ConfigurationBuilder();
        foreach (ProductName product in Enum.GetValues(typeof(ProductName)))
        {
            // Each product id is the enum member's name, so adding a member adds a product.
            builder.AddProduct(product.ToString(), ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller)
    {
        m_Controller = controller;
        Debug.Log("IAP 初始化成功: " + controller.products.all.Length);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP 初始化失败: " + error);
    }
}
