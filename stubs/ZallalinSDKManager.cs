// Stand-in for the ZallalinSDKManager ad and in-app purchase SDK, which is not rebuilt. A purchase answers
// unpaid; only a test's own call of AnswerPaidInTest makes it answer paid.
using System;
using UnityEngine;

public class ZallalinSDKManager : MonoBehaviour
{
    public bool hasBuyRemoveAds;
    bool answerPaid;

    static ZallalinSDKManager _instance;
    public static ZallalinSDKManager GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    public void SetHasBuyRemoveAds()
    {
        hasBuyRemoveAds = true;
    }

    public void BuyProduct(string goodId, Action<bool> onResult)
    {
        onResult(answerPaid);
    }

    public void AnswerPaidInTest()
    {
        answerPaid = true;
    }
}
