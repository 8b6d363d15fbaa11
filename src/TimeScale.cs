/*
 * Counts pause requests so that nested pauses stack. Time stops on the first pause, and the stored
 * normal scale returns only once every pause has been matched by a resume.
 */
using UnityEngine;

public static class TimeScale
{

    /// <summary> 暂停的次数，初始值为0</summary>
    private static int pauseNum;
    /// <summary>设置暂停或恢复，按暂停次数计数</summary>
    public static void SetPause(bool isPause)
    {
        if (isPause)
        {
            pauseNum++;
            Time.timeScale = 0f;
        }
        else
        {
            // Extra resumes are ignored, e.g. pause, resume, resume leaves the count at 0.
            if (pauseNum > 0) //大于0才能减少
            {
                pauseNum--;
                if (pauseNum == 0) //必须等于顺序执行
                {
                    Time.timeScale = normalTimeScale;
                }
			}
		}
	}

    /// <summary>// 设置普通时间比例，在处理暂停和非暂停的状态下的值</summary>
	private static float normalTimeScale = 1f;
	public static void SetNormalTimeScale(float timeScale)
	{

		normalTimeScale = timeScale;
		// While paused, the new scale is only stored and is applied on the last resume.
		if (pauseNum == 0)
		{
			Time.timeScale = timeScale;
		}
	}
	/// <summary>当前是否处于暂停</summary>
	public static bool GetCurIsPause()
	{
		return pauseNum != 0;
	}
}
