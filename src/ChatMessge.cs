using UnityEngine;

/// <summary>
/// 短信息 只包含消息本体
/// </summary>
public class ChatMessge
{
    /// <summary>
    /// Message body only.
    /// </summary>
    public string text;
}
