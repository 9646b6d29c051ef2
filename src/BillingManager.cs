/*
 * Wraps Unity IAP. InitBilling registers every product key from the inspector list and starts
 * store initialization with this object as the listener; the store then calls OnInitialized or
 * OnInitializeFailed. Billing looks up the product for a type and starts a purchase. The store
 * reports the result through ProcessPurchase or OnPurchaseFailed, and both pass it to the callback
 * saved by the latest Billing call. PurchaseResult applies the granted item to game state.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine;
using System;

public class BillingManager : MonoSingleton<BillingManager>,IStoreListener
{
    [Serializable]
    public class ProductInfo
    {
        public ProductNameType type;
        public string key;
    }

    public enum ProductNameType
    {
        None,
        RemoveAds,          //광고 제거
        Ice1000,            //이스 1000개 
    }


    /// <summary>
    /// These fields are static, so a controller received once stays set for any instance. While it
    /// is null, Billing only logs.
    /// </summary>
    private static IStoreController storeController;
    private static IExtensionProvider extensionProvider;

    public List<ProductInfo> productInfoList = new List<ProductInfo>();

    Action<bool> initCB;
    Action<bool,string> billingCB;

    public void InitBilling()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < productInfoList.Count; ++i)
        {
            // Each key serves as its own product id for the "GooglePlay" store, and every product,
            // RemoveAds included, is registered as Consumable.
            IDs ids = new IDs
            {
                { productInfoList[i].key, "GooglePlay" }
            };

            builder.AddProduct(productInfoList[i].key, ProductType.Consumable, ids);
        }


        UnityPurchasing.Initialize(this, builder);

    }



    public void Billing(ProductNameType _Type, Action<bool,string> _BillingCB)
    {
        // Buying ad removal when it is already owned only shows a message and returns, so the
        // callback passed here is not called.
        if(GameData.optionInfo.removeAds && _Type == ProductNameType.RemoveAds)
        {
            string message = MamaString.Get(3);
            MonoSingleton<UIManager>.instance.Add<OkUI>().Set(message);
            return;
        }

        // The callback is saved before the controller check, so the store events that follow
        // report to this callback.
        billingCB = _BillingCB;

        if (storeController == null)
        {
            Debug.Log(Utils_Base.DebugMessage("결제 상품 초기화 및 추가가 제대로 되지 않았음(storeController == null)"));
            return;
        }

        ProductInfo pInfo = productInfoList.Find(o => o.type == _Type);

        Product product = storeController.products.WithID(pInfo.key);

        Debug.Log(Utils_Base.DebugMessage("결제 시도 버튼 누름" , pInfo.key , product != null));
        Debug.Log(Utils_Base.DebugMessage("product 가 널이 아니라면 이것이 보일 것이다" , product.availableToPurchase));

        try
        {
            // When the store marks the product unavailable, failure goes to the callback with the
            // condition text as its message. Exceptions thrown while starting the purchase are
            // reported the same way, with the exception message.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(Utils_Base.DebugMessage("결제 잘 되고 있음"));
                storeController.InitiatePurchase(product);
            }
            else
            {
                BillingCB(false, "product != null && product.availableToPurchase");
            }
        }
        catch (Exception e)
        {
            BillingCB(false, e.Message);
        }
    }



    public void RestorePurchase()
    {
        Debug.Log(Utils_Base.DebugMessage("RestorePurchase"));
    }
    

    public void PurchaseResult(ProductNameType _Type)
    {
        // The type name is logged as a Firebase event before the item is applied. None matches no
        // case and changes nothing.
        MonoSingleton<FirebaseManager>.instance.Log(_Type + " : billing");

        switch (_Type)
        {
            case ProductNameType.RemoveAds:
                {
                    GameData.optionInfo.removeAds = true;
                    // The flag is also stored in PlayerPrefs under "removeAdsKey" as 1, so it
                    // persists beyond this session.
                    PlayerPrefs.SetInt("removeAdsKey", 1);

                    //이벤트 전파
                    MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_BuyRemoveAds);
                }
                break;

            case ProductNameType.Ice1000:
                Routine_Wallet.AddIce(false, 1000L);
                break;

        }


    }




    public void OnInitializeFailed(InitializationFailureReason error)
    {
        InitCB(false);
        Debug.Log(Utils_Base.DebugMessage("결제 초기화 실패 이벤트"));
    }



    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The callback hears of success before the item is granted. Returning Complete tells the
        // store the purchase is finished, so it is not delivered again.
        BillingCB(true, string.Empty);

        ProductInfo pInfo = productInfoList.Find(o => o.key == e.purchasedProduct.definition.id);

        PurchaseResult(pInfo.type);

        Debug.Log(Utils_Base.DebugMessage("결제 잘 됐음 이벤트"));

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        BillingCB(false, p.ToString());
        Debug.Log(Utils_Base.DebugMessage("결제 실패 이벤트", p, i.transactionID));

    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        extensionProvider = extensions;

        InitCB(true);
        Debug.Log(Utils_Base.DebugMessage("초기화 잘 됨 이벤트"));
    }


    void InitCB(bool _Success)
    {
        if (initCB != null)
        {
            initCB(_Success);
        }
    }

    void BillingCB(bool _Success , string _Message)
    {
        if (billingCB != null)
        {
            billingCB(_Success, _Message);
        }
    }
}
