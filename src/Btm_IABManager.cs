/*
 * Runs Google Play in-app billing through the Prime31 GoogleIAB plugin, using product IDs from
 * GameConfigs2018. Start marks each one-time product with an onetime PlayerPrefs key and
 * initialises billing. Once billing is supported, the inventory query caches prices, grants owned
 * one-time products that are not yet marked given, and consumes other owned products. Purchases
 * grant one-time products at once and consumables after consumption, each grant sent as an
 * InappSuccessCallBacks message. Cancelling the character-unlock product falls back to
 * extraPaymentID.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using System.Linq;

public class Btm_IABManager : MonoBehaviour
{
    public static Btm_IABManager mee;
    public static string AndroidPublicKey = string.Empty;


    /// <summary>
    /// The purchase being consumed, kept so that a failed consume can still grant it; it is cleared
    /// when consumption succeeds.
    /// </summary>
    GooglePurchase temppurchaseToconsume;




    /// <summary>
    /// Product ID of the purchase last started by BUY or by the fallback; purchaseFailedEvent
    /// compares it to decide whether to offer the fallback.
    /// </summary>
    private static string tempBuingThis = string.Empty;

    /// <summary>
    /// Extra product appended to every inventory query and offered when the character-unlock
    /// purchase is cancelled.
    /// </summary>
    public static string extraPaymentID = "com.lanlelio.euroflightsimulator2018.50discount";   //50

    void Awake()
    {
        mee = this;
    }

    // Use this for initialization
    void Start()
    {
        if (GameConfigs2018.mee.inappIds_All == null || GameConfigs2018.mee.inappIds_All.Length == 0)
        {
            Btm_Utils2018.jarToast("Inaap IDs not added.!");
        }
        if (GameConfigs2018.mee.inappIds_All != null)
        {

            if (GameConfigs2018.mee.inappIds_All.Length < GameConfigs2018.mee.inappIds_Buy_OneTimeOnly.Length)
            {
                Btm_Utils2018.jarToast("All Inapps array should have all BuyOneTime ids");
            }
            // A one-time ID gets its onetime key only if it is non-empty and also listed in
            // inappIds_All. The purchase handlers use that key to tell one-time products from
            // consumables.
            for (int i = 0; i < GameConfigs2018.mee.inappIds_Buy_OneTimeOnly.Length; i++)
            {
                if (System.Array.IndexOf(GameConfigs2018.mee.inappIds_All, GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i]) < 0 ||
                    string.IsNullOrEmpty(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i]))
                {
                    Btm_Utils2018.jarToast("inappIds_All not contain OneTime IDs or Empty IDs");
                }
                else
                {
                    PlayerPrefs.SetInt(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i] + "onetime", 1);
                }
            }



        }








        // if we are encrypting our purchases, make sure to set the GoogleIAB.instance.publicKey property
        GoogleIAB.init(AndroidPublicKey);
    }


    /// <summary>
    /// The same handlers are removed in OnDisable, so billing events reach this component only
    /// while it is enabled.
    /// </summary>
    void OnEnable()
    {
        // Listen to all events for illustration purposes
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }


    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        queryInventory();

    }


    /// <summary>
    /// Queries every configured product plus extraPaymentID. Array.Resize copies into a new array,
    /// so the configured list itself is not extended; five configured IDs become a query of six.
    /// </summary>
    public void queryInventory()
    {
        string[] tempidss = GameConfigs2018.mee.inappIds_All;
        System.Array.Resize(ref tempidss, tempidss.Length + 1);
        tempidss[tempidss.Length - 1] = extraPaymentID;

        GoogleIAB.queryInventory(tempidss);
    }


    /// <summary>
    /// indx is a zero-based position in inappIds_All; the ID is remembered so that a cancellation
    /// can trigger the fallback offer.
    /// </summary>
    public void BUY(int indx)
    {
        tempBuingThis = GameConfigs2018.mee.inappIds_All[indx];
        GoogleIAB.purchaseProduct(GameConfigs2018.mee.inappIds_All[indx], 2018);
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
        Btm_Utils2018.jarToast("IAB billing support error=" + error);
    }




    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        // Stores each product's display price under its bare ID, and its currency code and price
        // in micros under the currency and amount suffixes.
        foreach (GoogleSkuInfo skuinfo in skus)
        {
            PlayerPrefs.SetString(skuinfo.productId, skuinfo.price);
            PlayerPrefs.SetString(skuinfo.productId + "currency", skuinfo.priceCurrencyCode);
            PlayerPrefs.SetString(skuinfo.productId + "amount", skuinfo.priceAmountMicros.ToString());
        }

        // An owned one-time product is granted again only when its given key is missing, which
        // restores a purchase never recorded as given. An owned consumable means an earlier
        // consume did not finish, so the consume is retried.
        foreach (GooglePurchase purchase in purchases)
        {
            if (PlayerPrefs.HasKey(purchase.productId + "onetime"))
            {
               if (!PlayerPrefs.HasKey(purchase.productId + "given")){
                    Btm_Utils2018.jarToast("Purchase restored..!");
                    purchaseSucceededEvent(purchase);
                }

                InappButtonLocker.lockMyButton(purchase.productId);
            }
            else
            {
                Btm_Utils2018.jarToast("last time failed consumable try again \n " + purchase.productId, true, false);
                temppurchaseToconsume = purchase;
                GoogleIAB.consumeProduct(purchase.productId);
            }


        }

        InappButtonLocker.lockMyButton(string.Empty);
    }




    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }




    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }




    /// <summary>
    /// One-time products are marked given and granted immediately. Consumables are granted from the
    /// consume callbacks instead, once the consume has completed or failed.
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);



        if (PlayerPrefs.HasKey(purchase.productId + "onetime"))
        {
            Btm_Utils2018.jarToast("Only One Time Buy", true, false);
            PlayerPrefs.SetInt(purchase.productId + "given", 1);
            SendMessage("InappSuccessCallBacks", purchase);
        }
        else
        {
            temppurchaseToconsume = purchase;
            GoogleIAB.consumeProduct(purchase.productId);
        }
    }


    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);

        // The fallback applies only to a cancellation of the product at
        // CallBAcksVideoInapps.CharacterUnlockIDIndex. tempBuingThis is set to extraPaymentID
        // first, so cancelling the fallback does not start it again.
        if (response == -1005 || error.Contains("User cancelled"))
        {
           Debug.Log("tempBuingThis="+ tempBuingThis+ " GameConfigs2018.mee.inappIds_All[5]"+ GameConfigs2018.mee.inappIds_All[CallBAcksVideoInapps.CharacterUnlockIDIndex]);
            if (tempBuingThis==GameConfigs2018.mee.inappIds_All[CallBAcksVideoInapps.CharacterUnlockIDIndex])
            {
                tempBuingThis = extraPaymentID;
                GoogleIAB.purchaseProduct(extraPaymentID, 2018);
            }
        }
    }



    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
       
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        temppurchaseToconsume = null;
        SendMessage("InappSuccessCallBacks", purchase);
    }




    /// <summary>
    /// Grants the stored purchase even though the consume failed. The item stays owned, so the next
    /// inventory query tries to consume it again.
    /// </summary>
    void consumePurchaseFailedEvent(string error)
    {


        Debug.Log("consumePurchaseFailedEvent: " + error);
        Btm_Utils2018.jarToast("consumeFailed=" + error);

        if (temppurchaseToconsume != null)
        {
            SendMessage("InappSuccessCallBacks", temppurchaseToconsume);
        }
    }



    /// <summary>
    /// Grants a one-time product from within the game without going through billing; for example,
    /// index 2 sends a built GooglePurchase for inappIds_All[2] and marks it given. Indexes of
    /// non-one-time products are ignored without a message, while out-of-range ones show a toast.
    /// </summary>
    public static void AlreadyBoughtFromGame(int indexxZeroBased)
    {
        if (indexxZeroBased > -1 && indexxZeroBased < GameConfigs2018.mee.inappIds_All.Length)
        {
            Debug.Log("AlreadyBoughtFromGame=" + GameConfigs2018.mee.inappIds_All[indexxZeroBased]);
            if (PlayerPrefs.HasKey(GameConfigs2018.mee.inappIds_All[indexxZeroBased] + "onetime")){
                GooglePurchase purchase = new GooglePurchase(new Dictionary<string, object>());
                purchase.productId = GameConfigs2018.mee.inappIds_All[indexxZeroBased];
                PlayerPrefs.SetInt(purchase.productId + "given", 1);
                GameConfigs2018.fromPromo = true;
                mee.SendMessage("InappSuccessCallBacks", purchase);

            }

         
        }
        else
        {
            Btm_Utils2018.jarToast("Cannot unlock from game=" +indexxZeroBased);
        }

    }

}
