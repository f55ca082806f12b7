/*
 * Receives ad callbacks by method name, each taking one string, and rebroadcasts them as static C#
 * events. The static constructor registers this type through the inherited initialize. Each
 * handler fires its event only when the event has subscribers and the shared eventFireEnabled flag
 * is true. Only adOtherAdNetwork forwards its string; the other handlers ignore theirs.
 */
using UnityEngine;
using System;

public class AdServeAndroidManager : AbstractManager
{

    public static event Action adClickedEvent;
    public static event Action adClosedEvent;
    public static event Action adLoadSucceededEvent;
    public static event Action adShownEvent;
    public static event Action failedToReceiveAdEvent;        
    public static event Action<string> adOtherAdNetworkEvent;
    /// <summary>
    /// Public and static, so any caller can mute all six events at once; it starts true.
    /// </summary>
    public static bool eventFireEnabled = true;

    static AdServeAndroidManager()
    {
        initialize(typeof(AdServeAndroidManager));
    }


    public void adClicked(string empty)
    {
        // The null check skips events with no subscribers; while the flag is false the callback is
        // dropped, not queued.
        if (adClickedEvent != null && eventFireEnabled)
        {

            adClickedEvent();
        }
    }

    public void adClosed(string empty)
    {
        if (adClosedEvent != null && eventFireEnabled)
        {
            adClosedEvent();
        }
    }

    public void adLoadSucceeded(string empty)
    {
        if (adLoadSucceededEvent != null && eventFireEnabled)
        {

            adLoadSucceededEvent();
        }
    }

    public void adShown(string empty)
    {
        if (adShownEvent != null && eventFireEnabled)
        {

            adShownEvent();
        }
    }

    public void noAdFound(string empty)
    {
        if (failedToReceiveAdEvent != null && eventFireEnabled)
        {

            failedToReceiveAdEvent();
        }
    }

    public void adOtherAdNetwork(string info)
    {
        if (adOtherAdNetworkEvent != null && eventFireEnabled)
        {

            adOtherAdNetworkEvent(info);
        }
    }


}
