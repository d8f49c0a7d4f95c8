/*
 * Shows one texture reference as a clickable list item: its key as the caption and its loaded
 * sprite as the image. Awake finds the child widgets by fixed names. Fresh then fills them and
 * sends a private copy of the reference to the caller's callback on click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIBrushImageElement : MonoBehaviour
{
    #region 组件

    public TextureResourceReference CurSpr;
    public UnityEngine.UI.Image Image_ShowImg;
    public UnityEngine.UI.Text Text_Name;
    public UnityEngine.UI.Button Button_Click;

    #endregion

    #region 表达式

    public async void Fresh(TextureResourceReference showSpr, UnityAction<TextureResourceReference> callBack)
    {
        // A new reference carrying only ReferenceType and Key, so the item no longer points at the
        // caller's object.
        CurSpr = new TextureResourceReference();
        CurSpr.ReferenceType = showSpr.ReferenceType;
        CurSpr.Key = showSpr.Key;

        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            callBack.Invoke(CurSpr);
        });
        Text_Name.text = CurSpr.Key;
        Sprite loadSpr = null;
        // Acts as a request token. For example, if Fresh is called with A and then B before A's
        // load finishes, CurSpr is B's copy by the time A resumes, and A's sprite is discarded
        // instead of overwriting B's.
        TextureResourceReference request = CurSpr;
        await ResourceLibraryHelper.GetResLoad(CurSpr, (o) =>
        {
            loadSpr = o;
        }); 
        if (CurSpr != request) return;
        Image_ShowImg.sprite = loadSpr;
    }

    #endregion
    #region 生命周期
    public void Awake()
    {
        Image_ShowImg = gameObject.transform.Find("Image_ShowImg").GetComponent<UnityEngine.UI.Image>();
        Text_Name = gameObject.transform.Find("Text_Name").GetComponent<UnityEngine.UI.Text>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
    }

    #endregion
}
