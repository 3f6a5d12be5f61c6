using System;
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity IAP listener. Registers six consumable products and credits gems or coins in PlayerPrefs
/// when the store reports a purchase.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{    
    /// <summary>
    /// Static, so a second Purchaser or a reloaded scene reuses the existing controller and Start
    /// skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // General product identifiers for the consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string kGemas_8= "freebirds_gemas_8";
    /// <summary>
    /// Each ID must match the store's product ID exactly. ProcessPurchase compares them ordinally.
    /// </summary>
    public static string kGemas_22= "freebirds_gemas_22";
    public static string kGemas_40= "freebirds_gemas_40";
    public static string kGemas_85= "freebirds_gemas_85";
    public static string kGemas_120= "freebirds_gemas_120";
    public static string kMonedas_120= "freebirds_monedas_120";

    // Google Play-specific product identifier for the subscription product.
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original"; 

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing() 
    {
        if (IsInitialized())
        {
            return;
        }
        
        // Only products added here can be found by WithID later. Any other ID yields null and the
        // buy is just logged.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());        
        builder.AddProduct(kGemas_8, ProductType.Consumable);
        builder.AddProduct(kGemas_22, ProductType.Consumable);
        builder.AddProduct(kGemas_40, ProductType.Consumable);
        builder.AddProduct(kGemas_85, ProductType.Consumable);
        builder.AddProduct(kGemas_120, ProductType.Consumable);
        builder.AddProduct(kMonedas_120, ProductType.Consumable);
        
        // Initialization is asynchronous and answers through OnInitialized or OnInitializeFailed.
        // Until then BuyProductID only logs.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Both references are assigned together in OnInitialized.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void ComprarGemas_30() 
    {
    }
    public void ComprarGemas_8() 
    {
        BuyProductID(kGemas_8);
    }
    public void ComprarGemas_22() 
    {
        BuyProductID(kGemas_22);
    }
    public void ComprarGemas_40() 
    {
        BuyProductID(kGemas_40);
    }
    public void ComprarGemas_85() 
    {
        BuyProductID(kGemas_85);
    }
    public void ComprarGemas_120() 
    {
        BuyProductID(kGemas_120);
    }
    public void ComprarMonedas_120() 
    {
        BuyProductID(kMonedas_120);
    }
    
    /// <summary>
    /// On every failure path the user gets no message, only a debug log.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// After a failure IsInitialized stays false. Every buy logs "Not initialized" until a
    /// Purchaser's Start runs InitializePurchasing again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Credits are saved before Complete is returned. Complete tells the store the purchase is
    /// finished and need not be delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
    {
        // A consumable product has been purchased by this user.

        if (String.Equals(args.purchasedProduct.definition.id, kGemas_8, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            
            // The amount credited matches the number in the product ID: freebirds_gemas_22 adds
            // 22.
            PlayerPrefs.SetInt ("iGemasRecogidas", PlayerPrefs.GetInt ("iGemasRecogidas") +8);
            PlayerPrefs.Save ();
            Mensajes.MostrarMensajeCompraCorrecta();
            AudioManager.PlaySoundComprar();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kGemas_22, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetInt ("iGemasRecogidas", PlayerPrefs.GetInt ("iGemasRecogidas") +22);
            PlayerPrefs.Save ();
            Mensajes.MostrarMensajeCompraCorrecta();
            AudioManager.PlaySoundComprar();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kGemas_40, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            
            PlayerPrefs.SetInt ("iGemasRecogidas", PlayerPrefs.GetInt ("iGemasRecogidas") +40);
            PlayerPrefs.Save ();
            Mensajes.MostrarMensajeCompraCorrecta();
            AudioManager.PlaySoundComprar();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kGemas_85, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            
            PlayerPrefs.SetInt ("iGemasRecogidas", PlayerPrefs.GetInt ("iGemasRecogidas") +85);
            PlayerPrefs.Save ();
            Mensajes.MostrarMensajeCompraCorrecta();
            AudioManager.PlaySoundComprar();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kGemas_120, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            
            PlayerPrefs.SetInt ("iGemasRecogidas", PlayerPrefs.GetInt ("iGemasRecogidas") +120);
            PlayerPrefs.Save ();
            Mensajes.MostrarMensajeCompraCorrecta();
            AudioManager.PlaySoundComprar();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kMonedas_120, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            
            PlayerPrefs.SetInt ("iMonedasRecogidas", PlayerPrefs.GetInt ("iMonedasRecogidas") +120);
            PlayerPrefs.Save ();
            Mensajes.MostrarMensajeCompraCorrecta();
            AudioManager.PlaySoundComprar();
        }

        // Or ... an unknown product has been purchased by this user.
        else 
        {
            // An unrecognized ID still reaches Complete below, so the store marks it finished with
            // nothing credited.
            Mensajes.MostrarMensajeCompraIncorrecta();
            AudioManager.PlaySoundButton();
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }

    

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        if (PlayerPrefs.GetString("idioma")== "EN")
        {
            // Shown in panel B, in English only when "idioma" is "EN".
            Mensajes.MostrarMensaje("Purchase Failed!", "B");
        }
        else
        {
            Mensajes.MostrarMensaje("Compra fallida!", "B");
        }
        // Logs the store-specific ID, not the general one used in ProcessPurchase.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
