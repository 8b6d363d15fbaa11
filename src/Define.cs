//------------------------------------------------
// 公用常量定义
//------------------------------------------------
using UnityEngine;

public class AnimationPath : MonoBehaviour
{

}

public enum E_LogLevel
{
    /// <summary>
    /// NONE is 0 and every other level is a distinct power of two, so each level has its own bit.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 调试
    /// </summary>
    DEBUG = 1,
    /// <summary>
    /// 信息
    /// </summary>
    INFO = 2,

    WARNING = 4,

    ERROR = 8,

    EXCEPTION = 16,

    CRITICAL = 32,
}
