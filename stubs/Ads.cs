// Stand-in for the rewarded-video ad service and its icons: no ad can be shown here, so the host
// plays a video to its end with ShowRewardedVideo, and the service then runs the callback set last.
using System;
using UnityEngine;

public class Adunion4Unity
{
    public static Adunion4Unity Instance { get; } = new Adunion4Unity();

    public void HiddenVideoIcon()
    {
        Debug.Log("[ads] video icon hidden");
    }

    // The coins a video pays at that wave.
    public int GetNowWaveCoins(int wave)
    {
        return 100 + wave * 20;
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("[ads] rewarded video watched to its end");
        AdVedioCallBack.Instance.VideoWatched();
    }
}

public class AdVedioCallBack
{
    public enum IconType
    {
        icon2
    }

    private Action callback;

    public int hero01;
    public int hero02;
    public bool canShowVideoIcon = true;
    public bool canShowVideoIcon2;

    public static AdVedioCallBack Instance { get; } = new AdVedioCallBack();

    public void SetCallback(Action callback)
    {
        this.callback = callback;
    }

    public void ShowGetHeroIcon()
    {
        Debug.Log("[ads] hero video icon: " + hero01 + "/5, " + hero02 + "/10");
    }

    public void ShowDelayIcon(IconType iconType)
    {
        Debug.Log("[ads] " + iconType + " " + (canShowVideoIcon && canShowVideoIcon2 ? "offered" : "not offered"));
    }

    public void StartShowDelay()
    {
        Debug.Log("[ads] offer delay restarted");
    }

    // The service calls this when a video has been watched to its end.
    public void VideoWatched()
    {
        callback?.Invoke();
    }
}
