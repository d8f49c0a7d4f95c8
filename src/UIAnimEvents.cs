/*
 * Public handlers that forward to the UIDicePanel singleton (pointer rotation, result image, first
 * selection UI) and to the UIStarSkyPanel singleton's data refresh.
 */
using UnityEngine;

public class UIAnimEvents : MonoBehaviour
{
    public void DicePanelShowPoint( string msg )
    {
        Debug.Log("开始查看旋转动画");
        PrefabSingleton<UIDicePanel>.Instance.SetPointToTarAngle();
    }
    public void DicePanelShowResult()
    {
        PrefabSingleton<UIDicePanel>.Instance.SetResultImage();
    }

    public async void DicePanelShowSelect()
    {
        await PrefabSingleton<UIDicePanel>.Instance.ShowFirstSelectUI();
    }

    public void StarSkySwitchAnim()
    {
        PrefabSingleton<UIStarSkyPanel>.Instance.UpdateShowDatas();
    }
}
