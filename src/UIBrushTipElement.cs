/*
 * A button labelled with a scene object's name. Clicking it passes that object to the callback
 * taken from its SceneTipData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIBrushTipElement : MonoBehaviour
{
    #region 组件

    public SceneTipData CurData;
    public Action<GameObject> CallBack;

    public UnityEngine.UI.Button Button_ClickBtn;
    public UnityEngine.UI.Text Text_LightName;
    #endregion


    public void Fresh(SceneTipData data)
    {
        CurData = data;
        // The callback is captured when Fresh runs, so later changes to the data's CallBack are
        // not seen.
        CallBack = CurData.CallBack;

        Text_LightName.text = CurData.TarTipObj.name;
        Button_ClickBtn.onClick.RemoveAllListeners();
        Button_ClickBtn.onClick.AddListener(OnClickBtn);
    }

    public void OnClickBtn()
    {
        // A null callback is ignored, but CurData must already be set by Fresh.
        CallBack?.Invoke(CurData.TarTipObj);
    }


    #region 生命周期
    public void Awake()
    {
        Button_ClickBtn = gameObject.transform.Find("Button_ClickBtn").GetComponent<UnityEngine.UI.Button>();
        Text_LightName = gameObject.transform.Find("Text_LightName").GetComponent<UnityEngine.UI.Text>();
    }

    #endregion
}
