/*
 * Marks the start and end of fetching Steam Workshop content and of loading game config files,
 * each by writing one Debug.Log line.
 */
using LitJson;
using UnityEngine;
using MOD;
public static class WorkshopHelper
{
    public static void StartUgcLoad()
    {
        Debug.Log("开始从Steam服务器获取创意工坊内容");
    }
    public static void EndUgcLoad()
    {
        Debug.Log("结束从Steam服务器获取创意工坊内容");
    }
    public static void StartLoadConfigData()
    {
        Debug.Log("开始游戏配置文件加载");
    }

    public static void EndLoadConfigData()
    {
        Debug.Log("结束游戏配置文件加载");
    }
}
