/*
 * Checks billing against the Prime31 stub: restore at start, unpaid and paid purchases, a failed
 * consume, and promo unlocks. Grants are read from inappGranted<index>, and locks from the
 * interactable flag of the Buy_<id> buttons. Those buttons exist only for the one-time ids,
 * indexes 2 and 5, so BuyButtonLocked must not be called with other indexes.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InappTests : GameTest
{
    static readonly string[] Ids = ExampleScene.InappIds;

    static int Granted(int index) => PlayerPrefs.GetInt("inappGranted" + index);

    static bool BuyButtonLocked(int index) => !GameObject.Find("Buy_" + Ids[index]).GetComponent<Button>().interactable;

    [Fact]
    public void StartKeepsPricesRestoresOwnedOneTimeOnceAndGrantsLeftOverConsumables()
    {
        // Purchases made before Build go into the stub store's owned set, so the start-up
        // inventory query reports them as owned.
        GoogleIAB.letPurchasesGoThrough();
        GoogleIAB.purchaseProduct(Ids[2], 2018); // bought on an earlier install
        GoogleIAB.purchaseProduct(Ids[0], 2018); // paid, but the app stopped before consuming it

        ExampleScene.Build();
        // 990000 micros gives "0.99 USD", and the extra payment id's amount is kept as its micros.
        Assert.Equal("0.99 USD", PlayerPrefs.GetString(Ids[0]));
        Assert.Equal("2990000", PlayerPrefs.GetString(Btm_IABManager.extraPaymentID + "amount"));
        Assert.Equal(1, Granted(2));
        Assert.Equal(1, Granted(0));
        Assert.True(BuyButtonLocked(2));
        Assert.False(BuyButtonLocked(5));

        // Frame.Reset keeps PlayerPrefs and the store account, as on a relaunch. The restore toast
        // must not appear again, and the leftover consumable must not be granted twice.
        Frame.Reset();
        ExampleScene.Build();
        Assert.Equal(1, Occurrences("Toast: Purchase restored..!"));
        Assert.Equal(1, Granted(0));
        Assert.True(BuyButtonLocked(2));
    }

    [Fact]
    public void UnpaidBuyFailsAndACancelledCharacterUnlockOffersTheDiscountOnce()
    {
        ExampleScene.Build();
        Program.Tap("AdsManager BUY 5");
        Program.Tap("AdsManager BUY 0");

        // BUY 5 is expected to ask the store for the extra payment id, not for Ids[5].
        Assert.Equal(1, Occurrences("User cancelled the purchase of " + Btm_IABManager.extraPaymentID));
        Assert.Equal(0, Granted(5));
        Assert.Equal(0, Granted(0));
    }

    [Fact]
    public void PaidOneTimeIsGivenAndPaidConsumableIsConsumedThenGranted()
    {
        ExampleScene.Build();
        GoogleIAB.letPurchasesGoThrough();

        Program.Tap("AdsManager BUY 5");
        Assert.True(PlayerPrefs.HasKey(Ids[5] + "given"));
        Assert.Equal(1, Granted(5));

        Program.Tap("AdsManager BUY 3");
        Program.Tap("AdsManager BUY 3");
        // Each of the two purchases of consumable index 3 is consumed and then granted, giving a
        // count of 2.
        Assert.Equal(2, Occurrences("consumePurchaseSucceededEvent"));
        Assert.Equal(2, Granted(3));
    }

    [Fact]
    public void FailedConsumeStillGrants()
    {
        ExampleScene.Build();
        // Raising the event directly skips the stub store, so the product is not owned, the
        // consume fails, and the grant is still expected.
        GoogleIABManager.purchaseSucceededEvent(new GooglePurchase(new Dictionary<string, object> { { "productId", Ids[4] } }));

        Assert.Contains("Toast: consumeFailed=", Log);
        Assert.Equal(1, Granted(4));
    }

    [Fact]
    public void AlreadyBoughtFromGameUnlocksOneTimeProductsAsPromo()
    {
        ExampleScene.Build();
        Program.Tap("AdsManager AlreadyBoughtFromGame 5");
        Assert.Equal(1, Granted(5));
        Assert.True(PlayerPrefs.HasKey(Ids[5] + "given"));
        Assert.Contains("Toast: Unlocked from game=" + Ids[5], Log);
        Assert.False(GameConfigs2018.fromPromo);

        // Index 9 is past the six ids and must be refused.
        Program.Tap("AdsManager AlreadyBoughtFromGame 9");
        Assert.Contains("Toast: Cannot unlock from game=9", Log);
    }
}
