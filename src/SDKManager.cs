/*
 * Persistent component that sets up GMGSDK with SDKCallbackImpl and sends a start-game log in
 * Awake. It then offers thin wrappers for user info, payment, ads and logging. Awake also
 * publishes instance and builds one shared ad callback that logs each result.
 */
using UnityEngine;
using System;

public class SDKManager : MonoBehaviour {

    public static SDKManager instance;
    private Action<bool, PushType, AdPlayResultCode, int> callback;
    void Awake()
    {
        instance = this;
        // The callback logs ad type, result, code and cooldown time in one line; GetShowADAndVideo
        // reuses it for every ad position.
        callback = (result, adType, code, cdTime) => PrintLog(adType + " " + result + " " + code + " " + cdTime);
        DontDestroyOnLoad(this);
        GMGSDK.Init(new SDKCallbackImpl());
        GMGSDK.SendStartGameLog();
    }

    public void GetNickName() 
	{
		GMGSDK.user.getNickName();
	}
	
	public void GetChannelId() 
	{
		GMGSDK.user.getChannelId();
	}
	
	public void GetUid() 
	{
		GMGSDK.user.getUid();
	}

    public void GetPay(int cId, bool isBuyItem, int itemIdFor, int consumePath)
    {
        // DoCharge reports the outcome through this lambda, which only logs success or failure.
        GMGSDK.DoCharge(cId, isBuyItem, itemIdFor, consumePath, (result) =>
        {
            if (result)
            {
                Debug.LogError("计费成功");
            }
            else
            {
                Debug.LogError("计费失败，GP计费需要GP框架，GP绑定信用卡，以及开启VPN,测试的话需要把你的GP账号添加到测试者账号中");
            }
        });
    }

    public void GetShowADAndVideo(int pos) 
	{
		GMGSDK.ShowAdAndVideo(pos, this.callback);
	}
	

	
	/// <summary>
	/// Sends one sample of each log type with fixed arguments.
	/// </summary>
	public void SetLog() 
	{
		//开始游戏日志
		GMGSDK.SendStartGameLog();
		
		//游戏结束日志
		GMGSDK.SendGameOverLog(false, 1, 1000, 2999, 20, 100);
		
		//物品购买消费日志
		GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
		
		//页面统计日志
		GMGSDK.SendPageLog(false, "主界面", "测试界面按钮", string.Empty);
	}
	
	/// <summary>
	/// 打印日志
	/// </summary>
	/// <param name="messgae"></param>
	void PrintLog(string messgae)
	{
		Debug.LogError(messgae);
	}
}
