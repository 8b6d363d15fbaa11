using UnityEngine;
using UnityEngine.UI;

public class TaskInit : MonoBehaviour
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int taskId;
    /// <summary>
    /// 是否完成
    /// </summary>
    public bool isFinish;
    /// <summary>
    /// 奖励铜钱
    /// </summary>
    public int award;
}
