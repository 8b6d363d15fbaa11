/*
 * SDKCallback implementation handed to GMGSDK.Init. The notification methods only log what they
 * receive, and the getters return fixed values instead of reading game state.
 */
using System.Collections.Generic;
using UnityEngine;

public class SDKCallbackImpl : SDKCallback
{

    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.LogError("OnGotServerData:" + data);
    }

    public void UseUIMode(int modeId)
    {
        Debug.LogError("UseUIMode:" + modeId);
    }

    public string GetUserData()
    {
        return "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";
    }


    public void OnMailCountChanged(int count)
    {
        Debug.LogError("onMailCountChanged:" + count);
    }

    /// <summary>
    /// isMax is ignored; 1 is returned either way.
    /// </summary>
    public int GetGameLevel(bool isMax)
    {
        return 1;
    }

    public int GetMaxScore()
    {
        return 111;
    }

    public void JumpPage(string data)
    {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):"+ data);
    }

    public void ShowTips(string tip)
    {
        Debug.LogError("ShowTips:"+tip);
    }
}
