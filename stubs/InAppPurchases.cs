// Stand-in for the in-app purchase SDK: there is no store here, so every purchase answers unpaid through
// the listener's PurchaseFailed. Only a test's own call to AnswerPaidInTests makes it answer paid.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseFailed(string sku);
}

public class PELDERIXInAppPurchases
{
    static bool paid;

    public static void AnswerPaidInTests(bool answerPaid) => paid = answerPaid;

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        Debug.Log("Store: " + sku + (paid ? " paid" : " not paid"));
        if (paid) listener.PurchaseSuccessful(sku);
        else listener.PurchaseFailed(sku);
    }
}

/// <summary>The same store under the name the game's own scripts use.</summary>
public class GSSInAppPurchases : PELDERIXInAppPurchases { }
