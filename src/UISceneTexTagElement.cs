/*
 * A category button that shows a TexCategoryData title and hands that data back to the caller's
 * callback when clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UISceneTexTagElement : MonoBehaviour
{
    #region 组件

    public TexCategoryData CurData;
    public Action<TexCategoryData> CallBack;

    #endregion


    public UnityEngine.UI.Button Button_ChooseBtn;
    public UnityEngine.UI.Text Text_NameTxt;


    #region 表达式

    public void Fresh(TexCategoryData freshData, Action<TexCategoryData> callBack)
    {
        CurData = freshData;
        // The callback is invoked without a null check, so Fresh has to be given a non-null
        // callback before the button can be clicked.
        CallBack = callBack;

        Button_ChooseBtn.onClick.RemoveAllListeners();
        Button_ChooseBtn.onClick.AddListener(OnClickTag);
        Text_NameTxt.text = CurData.TexTitleStr;
    }

    public void OnClickTag()
    {
        CallBack(CurData);
    }
    #endregion

    #region 生命周期

    public void Awake()
    {
        Button_ChooseBtn = gameObject.transform.Find("Button_ChooseBtn").GetComponent<UnityEngine.UI.Button>();
        // The label sits under the button, so its path includes the button's name.
        Text_NameTxt = gameObject.transform.Find("Button_ChooseBtn/Text_NameTxt").GetComponent<UnityEngine.UI.Text>(); 
    }

    #endregion
}
