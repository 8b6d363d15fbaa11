// Stand-in for the publisher SDK (GMGSDK): billing always answers unpaid, videos and full-screen ads
// play to the end at once, each log prints one line, `user` answers for one local player, and the
// cross-promotion list comes from the local file promotion/list.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum PushType { Right, Vedio, PushTypeByInterval, ADTYPE_VIDEO = Vedio }

public enum AdPlayResultCode { Play, inCd, isVIP }

public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);
    void UseUIMode(int modeId);
    string GetUserData();
    void OnMailCountChanged(int count);
    int GetGameLevel(bool isMax);
    int GetMaxScore();
    void JumpPage(string data);
    void ShowTips(string tip);
}

public class GRewardItem { }

/// <summary>A promoted game: its id, package, image URLs and the link that a click opens.</summary>
[Serializable]
public class GameShowData
{
    public int id;
    public string packageName;
    public string icon;
    public string banner;
    public string img;
    public string downloadUrl;
    public Action<int> clickEvt;
}

public class GMGUser
{
    public string getNickName() { return "Player"; }
    public string getChannelId() { return "local"; }
    public string getUid() { return "100001"; }
    public void getCDKey(string platform) { GMGSDK.Print("getCDKey " + platform); }
    public void getAdPage() { GMGSDK.Print("getAdPage"); }
    public void showMailDialog() { GMGSDK.Print("showMailDialog"); }
}

public static class GMGSDK
{
    public static readonly GMGUser user = new GMGUser();
    static bool vip;
    /// <summary>Billing's answer; only the tests can set it.</summary>
    internal static bool paid;

    internal static void Print(string line) { Debug.Log("GMGSDK " + line); }

    public static void Init(SDKCallback sdkCallback)
    {
        Print("Init " + sdkCallback.GetType().Name);
    }

    public static void SetIsVIP(bool isVIP) { vip = isVIP; }

    public static void DoCharge(int chargeId, bool isBuyItem, int itemFor, int consumePath, Action<bool> onResult)
    {
        Print("DoCharge " + chargeId + " item " + itemFor + ": " + (paid ? "paid" : "unpaid"));
        onResult(paid);
    }

    /// <summary>A negative position is a rewarded video, a positive one a full-screen ad; both play to the end.</summary>
    public static void ShowAdAndVideo(int pos, Action<bool, PushType, AdPlayResultCode, int> onResult)
    {
        PushType type = pos < 0 ? PushType.Vedio : PushType.PushTypeByInterval;
        Print("ShowAdAndVideo " + pos + " " + type + " played");
        onResult?.Invoke(true, type, vip ? AdPlayResultCode.isVIP : AdPlayResultCode.Play, 0);
    }

    public static void SendStartGameLog() { Print("SendStartGameLog"); }
    public static void SendGameOverLog(bool isWin, int reviveCount, float time, int score, int level, int gold = 0)
    {
        Print("SendGameOverLog win=" + isWin + " revive=" + reviveCount + " time=" + time + " score=" + score + " level=" + level + " gold=" + gold);
    }
    public static void SendConsumeLog(bool isBuy, int num, int itemId, int forItemId, int path)
    {
        Print("SendConsumeLog buy=" + isBuy + " num=" + num + " item=" + itemId + " for=" + forItemId + " path=" + path);
    }
    public static void SendPageLog(bool isOpen, string page, string button, string extra) { Print("SendPageLog " + page + " " + button + " " + extra); }
    public static void SendGPLog(string category, string action, string label) { Print("SendGPLog " + category + " " + action + " " + label); }
    public static void SendGamePromotionLog(int pos, int id) { Print("SendGamePromotionLog pos=" + pos + " id=" + id); }

    /// <summary>
    /// Answers with up to <paramref name="count"/> games from promotion/list.txt: one game a line,
    /// "id|package|icon|banner|img|link", image files relative to the list.
    /// </summary>
    public static void GetGamePromotionData(bool refresh, int count, Action<List<GameShowData>> onResult)
    {
        string list = Path.Combine(AppContext.BaseDirectory, "promotion", "list.txt");
        var games = new List<GameShowData>();
        if (File.Exists(list))
            foreach (string line in File.ReadAllLines(list).Where(l => l.Contains('|') && !l.StartsWith("#")).Take(count))
            {
                string[] f = line.Split('|');
                var g = new GameShowData
                {
                    id = int.Parse(f[0]), packageName = f[1], icon = Url(list, f[2]), banner = Url(list, f[3]), img = Url(list, f[4]), downloadUrl = f[5]
                };
                g.clickEvt = p => Print("open " + g.downloadUrl + " from " + p);
                games.Add(g);
            }
        Print("GetGamePromotionData " + games.Count);
        onResult(games);
    }

    static string Url(string list, string file) { return new Uri(Path.Combine(Path.GetDirectoryName(list), file)).AbsoluteUri; }
}
