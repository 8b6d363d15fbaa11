/// <summary>
/// 事件消息，MessageEvent 回调的参数
/// </summary>
public class Message
{
}
