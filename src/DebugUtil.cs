/*
 * Sends a message to Unity's error log when isError is true, otherwise to the normal log.
 */
using UnityEngine;

/// <summary>
/// 调试输出：isError 为 true 时作为错误输出
/// </summary>
public static class DebugUtil
{
    public static void Debug(string message, bool isError)
    {
        if (isError)
        {
            UnityEngine.Debug.LogError(message);
        }
        else
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
