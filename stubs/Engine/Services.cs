// Stand-ins for the ad service (SDKManager) and the analytics service (TalkingDataManager), which are
// not rebuilt: nothing is shown or sent; each only says on the log what was asked.
using UnityEngine;

public class SDKManager
{
    static SDKManager instance;
    public int adRequests;

    public static SDKManager GetInstance()
    {
        if (instance == null)
            instance = new SDKManager();
        return instance;
    }

    public void RequestAds()
    {
        adRequests++;
        Debug.Log("SDKManager: an ad was requested");
    }
}

public class TalkingDataManager
{
    static TalkingDataManager instance;

    public static TalkingDataManager GetInstance()
    {
        if (instance == null)
            instance = new TalkingDataManager();
        return instance;
    }

    public void TDOnBegin(string level)
    {
        Debug.Log("TalkingDataManager: level " + level + " begun");
    }

    public void TDOnCompleted(string level)
    {
        Debug.Log("TalkingDataManager: level " + level + " completed");
    }
}
