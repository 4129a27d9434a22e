using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A store entry that buys goodId through the SDK. A paid purchase unlocks craft targetNumber in the garage.
/// </summary>
public class StoreItem : MonoBehaviour
{
    public string goodId;
    public int targetNumber;

    public void OnBuy(Button evt)
    {
        ZallalinSDKManager.GetInstance().BuyProduct(goodId, OnBuyResult);
    }

    void OnBuyResult(bool paid)
    {
        if (paid)
        {
            GarageControl.GetInstance().UnlockCurrentBoatSuccessed(targetNumber, true);
        }
    }
}
