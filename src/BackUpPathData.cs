using UnityEngine;

/// <summary>
/// Pairs a slot key with where that slot's data lives in the game.
/// </summary>
public class BackUpPathData
{
    /// <summary>
    /// 存档Key，与游戏内的存档编号相同
    /// </summary>
    public string Key;
    /// <summary>
    /// 游戏内存档数据路径
    /// </summary>
    public string DataPath;
}
