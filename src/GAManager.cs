/*
 * Singleton that forwards business, design and error events to GA.API and skips every call when
 * GamePrefManager.isAmazonBuild is set.
 */
using UnityEngine;
using GA;


public class GAManager : SingeltonBase<GAManager>
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LogBusinessEvent(string eventName, string currency, int price)
    {
        // The early return makes each method do nothing on that build, so callers need no check of
        // their own.
        if(GamePrefManager.isAmazonBuild)
            return;

        GA.API.Business.NewEvent(eventName, currency, price);
    }

    public void LogDesignEvent(string eventName)
    {
        if(GamePrefManager.isAmazonBuild)
            return;

        GA.API.Design.NewEvent(eventName);
    }

    public void LogErrorEvent(GA_Error.SeverityType serverityType, string error)
    {
        if(GamePrefManager.isAmazonBuild)
            return;

        GA.API.Error.NewEvent(serverityType, error);
    }
}
