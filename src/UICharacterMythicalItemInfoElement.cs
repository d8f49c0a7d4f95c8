/*
 * Shows one mythical item as a card in a carousel and animates it between slots. Awake finds every
 * child component by a fixed hierarchy path. SetData fills the texts and then loads the icon
 * asynchronously. Fresh sets scale, sort order and alpha at once. SwitchCard moves the card one
 * slot: the new sorting order selects a target position, alpha and scale, tweens run, and once
 * both finish the order is committed and the callback runs.
 */
using System;
using DG.Tweening;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UICharacterMythicalItemInfoElement : MonoBehaviour
{
    /// <summary>
    /// Set while a switch's move tween runs and cleared by its OnComplete; together with
    /// _isScaleChange it blocks a second SwitchCard until both tweens end.
    /// </summary>
    private bool _isMove;
    private bool _isScaleChange;


    public MythicalItemData Data;

    public Animator Anim_Self;

    public Canvas Canvas_Self;

    public CanvasGroup CanvasGroup_Self;

    public Transform Trans_Info;

    public Image Image_Item;

    public Image Image_ModMark;

    public Text Text_Name;

    public Text Text_Des;

    public Text Text_Index;

    public Text Text_Effect;

    public void Fresh(int order = 0, float aValue = 0f, float scale = 1f)
    {
        SetScale(scale);
        SetOrder(order);
        _SetCanvasGroupValue(aValue);
    }

    /// <summary>
    /// Callers cannot await this async void method. The texts update before the first await, and
    /// only the icon arrives later. Passing null hides Trans_Info and returns.
    /// </summary>
    public async void SetData(MythicalItemData data = null)
    {
        Trans_Info.gameObject.SetActive(data != null);
        Data = data;

        if (data == null) return;
        Text_Index.text = "NO." + data.Index;
        Text_Effect.gameObject.SetActive(data.Localization_Effct != null);
        if (data.Localization_Effct != null)
        {
            GameHelper.SetLocalization(Text_Effect, data.Localization_Effct);
        }

        Text_Name.gameObject.SetActive(data.Localization_Name != null);
        if (data.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_Name, data.Localization_Name);
        }

        // Shown only when InputText is non-empty, but the localization call runs in both cases.
        Text_Des.gameObject.SetActive(!String.IsNullOrEmpty(data.DesKeyData.InputText));
        GameHelper.SetLocalization(Text_Des, data.DesKeyData);
        Sprite magicIcon = null;
        // The icon and mod marker are set only after the load completes. A newer SetData call
        // during the load makes this older one skip them.
        await ResourceLibraryHelper.GetResLoad(data.IconReference, o => { magicIcon = o; });
        if (Data != data) return;
        Image_Item.sprite = magicIcon;
        Image_Item.enabled = magicIcon != null;
        Image_ModMark.gameObject.SetActive(data.IsMod);
    }

    /// <summary>
    /// isRight raises the sorting order by one; otherwise it is lowered by one. While an earlier
    /// switch is still animating, this returns at once and action is not invoked.
    /// </summary>
    public async void SwitchCard(bool isRight, UnityAction action)
    {
        if (_isScaleChange || _isMove) return;
        _isMove = true;
        _isScaleChange = true;
        var list = PrefabSingleton<UIMythicalItemPanel>.Instance.PosList;
        float aValue = 0;

        float scaleValue = 1f;
        Vector3 posValue = new Vector3(1, 1, 1);
        // Example: a card at order -2 moved right targets -1 and lands at list[3] with alpha 1 and
        // scale 1. Orders -5 and 0 share a slot, as do -4 and 1. Any other order keeps alpha 0,
        // scale 1 and position (1,1,1). PosList needs at least five entries.
        var tempOrder = isRight ? Canvas_Self.sortingOrder + 1 : Canvas_Self.sortingOrder - 1;
        switch (tempOrder)
        {
            case -5:
                aValue = 0;
                scaleValue = 1.2f;
                posValue = list[4];
                break;
            case -4:
                aValue = 0;
                scaleValue = 0;
                posValue = list[0];
                break;
            case -3:
                aValue = 0.5f;
                scaleValue = 0.5f;
                posValue = list[1];

                break;
            case -2:
                aValue = 0.75f;
                scaleValue = 0.75f;
                posValue = list[2];

                break;
            case -1:
                aValue = 1;
                scaleValue = 1;
                posValue = list[3];

                break;
            case 0:
                aValue = 0;
                scaleValue = 1.2f;
                posValue = list[4];

                break;
            case 1:
                aValue = 0;
                scaleValue = 0;
                posValue = list[0];
                break;
        }
        // No flag tracks the fade, so the loop below waits only for the move and scale tweens,
        // which use the same _time.
        SetCanvasGroupValue(aValue,_time);
        transform.DOMove(posValue,_time).OnComplete(() =>
        {
            _isMove = false;
        });
        transform.DOScale(new Vector3(scaleValue, scaleValue, scaleValue), _time).OnComplete(() =>
        {
            _isScaleChange = false;
        });

        

        
        // Polls once per frame. The card keeps its old layering until the new order is applied
        // after this loop.
        while (_isScaleChange || _isMove)
        {
            await new WaitForEndOfFrame();
        }
        



        SetOrder(tempOrder);

        action?.Invoke();
    }

    /// <summary>
    /// Duration in seconds, shared by the fade and both tweens.
    /// </summary>
    private float _time = 0.2f;
    /// <summary>
    /// Steps alpha in 20 equal increments, waiting time/20 between them. Example: going from 0.5 to
    /// 1 over 0.2s adds 0.025 every 0.01s. The start alpha is read once, before the loop.
    /// </summary>
    public async void SetCanvasGroupValue(float value,float time)
    {
        var dis = value - CanvasGroup_Self.alpha;//差值
         var temp = dis / 20f;//每次增加值
         var aValue = CanvasGroup_Self.alpha;
        for (int i = 0; i < 20; i++)
        {
            aValue += temp;
            _SetCanvasGroupValue(aValue);
            await new WaitForSeconds(time / 20);
        }
        
        
        
    }

    /// <summary>
    /// Fresh uses this to set alpha instantly, without the stepped fade.
    /// </summary>
    private void _SetCanvasGroupValue(float value)
    {
        CanvasGroup_Self.alpha = value;
    }

    public void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }

    public void SetOrder(int order)
    {
        Canvas_Self.sortingOrder = order;
    }

    /// <summary>
    /// Overwrites any inspector-assigned references. If a child is renamed or moved in the prefab,
    /// Find returns null and the chained GetComponent throws.
    /// </summary>
    public void Awake()
    {
        Anim_Self = transform.Find("Anim_Self").GetComponent<Animator>();
        Canvas_Self = transform.Find("Anim_Self/Canvas_Self").GetComponent<Canvas>();
        CanvasGroup_Self = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self").GetComponent<CanvasGroup>();
        Trans_Info = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info").GetComponent<Transform>();
        Image_Item = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Image_Item")
            .GetComponent<Image>();
        Image_ModMark = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Image_Item/Image_ModMark")
            .GetComponent<Image>();
        Text_Name = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Name")
            .GetComponent<Text>();
        Text_Des = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Des")
            .GetComponent<Text>();
        Text_Index = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Index")
            .GetComponent<Text>();
        Text_Effect = transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Bottom/Text_Effect")
            .GetComponent<Text>();
    }
}
