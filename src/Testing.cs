/*
 * Builds a panel of SDK test buttons. Awake hides the template, initialises GMGSDK and adds a
 * cloned button under rlButtons per action, each calling the SDK and logging the result. The
 * container height is then set to 100 per button. The two promotion buttons share
 * mDisplayPushData: fetching stores a random entry, and clicking invokes its event only once one
 * is stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Testing : MonoBehaviour
{

    public Transform rlButtons;
    public Button btnTemplate;
	


	GameShowData mDisplayPushData;
	
	/// <summary>
	/// AddButton counts up here, and Awake sizes the list from it, so every AddButton call must
	/// come before that resize.
	/// </summary>
	int totalButton = 0;
	
    void Awake()
    {
        btnTemplate.gameObject.SetActive(false);

        GMGSDK.Init(new SDKCallbackImpl());

		AddButton ("获取昵称", () => {
			//向界面获取昵称，有些系统界面会显示当前登陆账号昵称，游戏界面需要调用它的接口来获取昵称		
			PrintLog ("昵称:" + GMGSDK.user.getNickName ());
		});
		
		AddButton ("获取渠道", () => {
			PrintLog ("渠道:" + GMGSDK.user.getChannelId ());
		});
		
		AddButton ("获取UID", () => {
			PrintLog ("UID:" + GMGSDK.user.getUid ());
		});
		
		AddButton ("获取兑换码", () => {
			//这个参数是促销码对应的平台，如果你的安排中没有选择促销码或者没选择对应的平台，这个参数可以传空
			GMGSDK.user.getCDKey (string.Empty);
		});
		
		AddButton ("显示公告", () => {
			GMGSDK.user.getAdPage ();
		});
		
		AddButton ("显示邮箱", () => {
			GMGSDK.user.showMailDialog ();
		});
		
		AddButton ("调用计费", () => {
			GMGSDK.DoCharge (1, true, 100, 2, (result) => {
				if (result) {
					Debug.LogError ("计费成功");
				} else {
					Debug.LogError ("计费失败，GP计费需要GP框架，GP绑定信用卡，以及开启VPN,测试的话需要把你的GP账号添加到测试者账号中");
				}
			});
		});
		
		AddButton ("发送GP统计", () => {
			GMGSDK.SendGPLog ("category", "action", "label");
		});


		AddButton ("获取原生广告数据", () => {

            //获取原生广告数据
			GMGSDK.GetGamePromotionData (false, 1, (datas) => {
                //为了测试，我们这里默认获取1个
                if (datas == null || datas.Count == 0) {
                    Debug.LogError ("没有获取到原生广告数据");
                    return;
                }

                for (int i = 0; i < datas.Count; i++)
                {
                    Debug.LogError(datas[i].id + "=>" + datas[i].packageName);
                }

				// With int arguments Random.Range excludes the upper bound, so the index stays in
				// 0..Count-1; an empty list has already returned.
				mDisplayPushData = datas [UnityEngine.Random.Range(0,datas.Count)];
				GMGSDK.SendGamePromotionLog(1, mDisplayPushData.id);
			});
		});




		AddButton ("测试点击原生广告", () => {

			if (mDisplayPushData == null) {
				Debug.LogError ("没有原生广告数据");
				return;
			}

			mDisplayPushData.clickEvt.Invoke (1);

		});
		GMGSDK.SetIsVIP(false);
		// A successful play with code isVIP logs both the VIP line and the success line; an inCd
		// failure logs the remaining cdTime.
		Action<bool, PushType, AdPlayResultCode, int> callback = (result, adType, code, cdTime) =>
		{
			if (result) {
				if (code == AdPlayResultCode.isVIP) {
					PrintLog("当前是VIP用户，不需要播放广告");
				}
				PrintLog (adType+" 播放成功");
			} else if(code == AdPlayResultCode.inCd) {
				PrintLog("当前广告处于CD中，还剩余时间:"+cdTime);
			} else {
				PrintLog (adType + " 播放失败 原因:" + code);
			}
		};

        // Adds ten buttons, for positions -5..-1 and 1..5, skipping 0. pos copies i so each lambda
        // keeps its own value rather than the shared loop variable.
        for (int i = -5; i < 6; i++)
        {
			if (i == 0) {
				continue;
			}
            int pos = i;
			AddButton("播放视频/视频"+pos, () => {
				GMGSDK.ShowAdAndVideo (pos, callback);
			});
        }
		AddButton("发送日志", () => {	
			GMGSDK.SendStartGameLog();
			//游戏结束日志
			GMGSDK.SendGameOverLog(false, 1, 1000, 2999, 20, 100);
			
			//物品购买消费日志
			GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
			
			//页面统计日志
			GMGSDK.SendPageLog(false, "主界面", "测试界面按钮", string.Empty);
			});	
		
		RectTransform rt = rlButtons.GetComponent<RectTransform> ();
		// With the 21 buttons added above, the height becomes 2100.
		rt.sizeDelta = new Vector2 (rt.sizeDelta.x, totalButton * 100);


		PushType type = PushType.Right;
		if (type == PushType.Right) {
			Debug.LogError("Right");
		} else {
			Debug.LogError ("Error");
		}
        
    }
	

	/// <summary>
	/// 打印日志
	/// </summary>
	/// <param name="messgae"></param>
	void PrintLog(string messgae)
	{
		Debug.LogError(messgae);
	}

	/// <summary>
	/// 添加按钮到列表
	/// </summary>
	/// <param name="btnTitle">按钮标题</param>
	/// <param name="onClick">按钮点击事件</param>
	void AddButton(string btnTitle, Action onClick)
    {
		totalButton++;
        Button btn = Instantiate(btnTemplate);
		btn.onClick.AddListener(onClick.Invoke);
        // The title Text must sit on the template's first child.
        Text btnT = btn.transform.GetChild(0).GetComponent<Text>();
        btnT.text = btnTitle;
        RectTransform m_Rect = btn.GetComponent<RectTransform>();

        btn.gameObject.SetActive(true);


        m_Rect.SetParent(rlButtons);
        // SetParent keeps world position by default and rescales to match, so the local scale is
        // reset to one.
        m_Rect.localScale = Vector3.one;
    }
}
