// Stand-in for Prime31's Google in-app billing plugin (a billing service, not rebuilt). It answers unpaid: a purchase
// fails as cancelled by the user, unless a test's own call lets purchases go through. The store's catalogue, product
// id to price micros and currency, is what the example puts in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;

        public GooglePurchase(Dictionary<string, object> dict)
        {
            if (dict.TryGetValue("productId", out object id)) productId = (string)id;
        }

        public override string ToString() => "<GooglePurchase> productId: " + productId;
    }

    public class GoogleSkuInfo
    {
        public string productId, price, priceCurrencyCode;
        public long priceAmountMicros;

        public override string ToString() => "<GoogleSkuInfo> " + productId + ": " + price;
    }

    public static class GoogleIABManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
        public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
        public static Action<string, int> purchaseFailedEvent;
    }

    public static class GoogleIAB
    {
        public static readonly Dictionary<string, (long micros, string currency)> catalogue = new Dictionary<string, (long, string)>();
        static readonly HashSet<string> owned = new HashSet<string>();
        static bool purchasesGoThrough;

        // Tests only: the store takes payment from now on.
        public static void letPurchasesGoThrough() => purchasesGoThrough = true;

        // Tests only: a new store account, which owns nothing and pays nothing.
        public static void Reset()
        {
            owned.Clear();
            purchasesGoThrough = false;
        }

        /// <summary>
        /// Billing is always reported supported, and at once. The real plugin checks the device's
        /// billing service asynchronously and may raise billingNotSupportedEvent.
        /// </summary>
        public static void init(string publicKey)
        {
            Debug.Log("GoogleIAB billing supported");
            GoogleIABManager.billingSupportedEvent?.Invoke();
        }

        /// <summary>
        /// Prices come from the catalogue filled by the example. The real plugin asks Google Play.
        /// </summary>
        public static void queryInventory(string[] skus)
        {
            List<GoogleSkuInfo> details = skus.Where(catalogue.ContainsKey).Select(id => new GoogleSkuInfo
            {
                productId = id,
                price = (catalogue[id].micros / 1e6).ToString("0.00", CultureInfo.InvariantCulture) + " " + catalogue[id].currency,
                priceCurrencyCode = catalogue[id].currency,
                priceAmountMicros = catalogue[id].micros
            }).ToList();
            GoogleIABManager.queryInventorySucceededEvent?.Invoke(skus.Where(owned.Contains).Select(Purchase).ToList(), details);
        }

        public static void purchaseProduct(string sku, int developerPayload)
        {
            // No purchase screen is shown. Purchases fail with -1005 until letPurchasesGoThrough,
            // whereas the real plugin opens Google Play's purchase flow.
            if (!purchasesGoThrough)
            {
                GoogleIABManager.purchaseFailedEvent?.Invoke("User cancelled the purchase of " + sku, -1005);
                return;
            }
            owned.Add(sku);
            GoogleIABManager.purchaseSucceededEvent?.Invoke(Purchase(sku));
        }

        public static void consumeProduct(string sku)
        {
            if (owned.Remove(sku))
                GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(Purchase(sku));
            else
                GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku);
        }

        static GooglePurchase Purchase(string sku) => new GooglePurchase(new Dictionary<string, object> { { "productId", sku } });
    }

    public static class Utils
    {
        public static void logObject(object obj) =>
            Debug.Log(obj is IEnumerable items ? "[" + string.Join(", ", items.Cast<object>()) + "]" : obj);
    }
}
