/*
 * Purchases run in two steps: PurchasePackage or RestoreCompletedTransactions passes a callback to
 * Billing, and the result comes back later to onPurchaseResult or onRestoreResult. A paid watt
 * pack raises the watts pref through addWatts, remove-ads goes to AdsManager, and the sale is
 * logged to GAManager before the popup is shown. The class keeps no state beyond the sku
 * constants.
 */
using UnityEngine;

/// <summary>
/// Buys the store's packages through billing and applies what was paid for. Every outcome shows
/// the purchase popup.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager>
{
    private const string SKU_WATT_100 = "com.brilaro.watt100";
    private const string SKU_WATT_500 = "com.brilaro.watt500";
    private const string SKU_WATT_1000 = "com.brilaro.watt1000";
    private const string SKU_REMOVE_ADS = "com.brilaro.removeads";

    public void PurchasePackage(string pSku)
    {
        Billing.Purchase(pSku, onPurchaseResult);
    }

    public void RestoreCompletedTransactions()
    {
        Billing.RestorePurchases(onRestoreResult);
    }

    private void onPurchaseResult(string pSku, bool pSuccess)
    {
        // An unpaid purchase returns here, so it grants nothing and logs no business event.
        if(!pSuccess)
        {
            showPopup("PURCHASE FAILED");
            return;
        }

        // Price in cents, as the sale is recorded.
        int price = 0;
        switch(pSku)
        {
            case SKU_WATT_100:
                addWatts(100);
                price = 99;
                break;
            // With 200 watts saved, buying this pack stores 700 and logs a price of 299.
            case SKU_WATT_500:
                addWatts(500);
                price = 299;
                break;
            case SKU_WATT_1000:
                addWatts(1000);
                price = 499;
                break;
            case SKU_REMOVE_ADS:
                SingeltonBase<AdsManager>.Instance.removeAds();
                price = 199;
                break;
        }
        SingeltonBase<GAManager>.Instance.LogBusinessEvent(pSku, "USD", price);
        showPopup("PURCHASE SUCCESSFUL");
    }

    private void onRestoreResult(string[] pSkus)
    {
        // Only remove-ads is restored; watt packs were spent when bought.
        if(System.Array.IndexOf(pSkus, SKU_REMOVE_ADS) >= 0)
        {
            SingeltonBase<AdsManager>.Instance.removeAds();
            showPopup("PURCHASES RESTORED");
        }
        else
        {
            showPopup("NOTHING TO RESTORE");
        }
    }

    private void addWatts(int pWatts)
    {
        // The saved total is read, raised and written before showTotalWatts runs, so the display
        // shows the new value.
        GamePrefManager.SavePrefs(GamePrefManager.prefWatts, GamePrefManager.getPrefsInteger(GamePrefManager.prefWatts) + pWatts);
        SingeltonBase<GameManager>.Instance.showTotalWatts();
    }

    private void showPopup(string pMsg)
    {
        // Each call makes a new popup from the prefab and keeps no reference to it.
        GameObject popup = Instantiate(Resources.Load("Prefabs/IAPPopup")) as GameObject;
        popup.GetComponent<IAPPopup>().textMsg.text = pMsg;
    }
}
