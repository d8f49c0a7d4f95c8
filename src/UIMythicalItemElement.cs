/*
 * Shows one card in a rotating carousel: SetData fills the card's text and icon from a
 * MythicalItemData, Fresh places it instantly, and SwitchCard animates it one slot left or right.
 * The Canvas sortingOrder doubles as the card's slot index, which SwitchCard maps to a position
 * from the panel's PosList and to an alpha and scale. _isMove and _isScaleChange are cleared by
 * the DOTween completion callbacks and block any new switch until both tweens finish.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using MOD;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIMythicalItemElement : MonoBehaviour
{
    public MythicalItemData Data;
    private bool _isMove = false;
    private bool _isScaleChange = false;
    /// <summary>
    /// Seconds used for the move, scale and fade of each switch.
    /// </summary>
    private float _time = 0.2f;

    // -------------------------------------------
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
    // -------------------------------------------


    /*"生成代码请勿修改_Start_Components"*/
    /*"生成代码请勿修改_End_Components"*/

    // -------------------------------------------

    public void Fresh(int order = 0, float aValue = 0, float scale = 1)
    {
        // Sets scale, sorting order and alpha at once with no tween, for initial placement.
        SetScale(scale);
        SetOrder(order);
        _SetCanvasGroupValue(aValue);
        
    }

    public async void SetData(MythicalItemData data = null, bool select = false)
    {
        // A null item or Index -1 hides the info block and stops; Data is still replaced.
        Trans_Info.gameObject.SetActive(data!=null && data.Index != -1);
        Data = data;
        if (data == null || data.Index == -1)
        {
            return;
        }
        Text_Index.text = "NO." + data.Index.ToString(); 
        Text_Effect.gameObject.SetActive(data.Localization_Effct!=null);
        if (data.Localization_Effct != null)
        {
            GameHelper.SetLocalization(Text_Effect, data.Localization_Effct);
        }

        Text_Name.gameObject.SetActive(data.Localization_Name != null);
        if (data.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_Name, data.Localization_Name);
        }
        
        // The description is localized even when it is hidden.
        Text_Des.gameObject.SetActive(!string.IsNullOrEmpty(data.DesKeyData.InputText));
        GameHelper.SetLocalization(Text_Des, data.DesKeyData);

        Sprite magicIcon = null;
        // The icon is set only after the async load; the image is disabled when no sprite was
        // found, and the mod mark follows IsMod.
        await ResourceLibraryHelper.GetResLoad(data.IconReference, (o) =>
        {
            magicIcon = o;
        });
        Image_Item.sprite = magicIcon;
        Image_Item.enabled = magicIcon != null;
        Image_ModMark.gameObject.SetActive(data.IsMod);
    }
	private void _OnSwitchCardMoveFinish()
	{
		_isMove = false;
	}

    private void _OnSwitchCardScaleFinish()
    {
        _isScaleChange = false;
    }
	
	public async void SwitchCard(bool isRight, UnityAction action)
	{
        if (_isScaleChange || _isMove)
        {
            return;
        }
        _isMove = true;
        _isScaleChange = true;
        List<Vector3> pos = PrefabSingleton<UIMythicalItemPanel>.Instance.PosList;
        float value = 0;
        float scale = 1;
        // Moves the slot index by one: right raises it, left lowers it.
        int index = isRight? Canvas_Self.sortingOrder+1 : Canvas_Self.sortingOrder-1;
        Vector3 targetPos = new Vector3(1, 1, 1);
        // Slots -4 to -1 rise from hidden (scale 0) through 0.5 and 0.75 to full size and alpha at
        // pos[3], while 0 sits at pos[4] scaled 1.2 but transparent. Index -5 is treated like 0
        // and 1 like -4, so the ring wraps; for example, order -1 moving right becomes 0. Any
        // other index falls back to alpha 0, scale 1 and position (1,1,1). PosList needs at least
        // five entries.
        switch (index)
        {
            case -5:
				value = 0;
                scale = 1.2f;
				targetPos = pos[4];
                break;
            case -4:
                value = 0;
                scale = 0;
                targetPos = pos[0];
                break;
            case -3:
                value = 0.5f;
                scale = 0.5f;
                targetPos = pos[1];
                break;
            case -2:
                value = 0.75f;
                scale = 0.75f;
                targetPos = pos[2];
                break;
            case -1:
                value = 1;
                scale = 1f;
                targetPos = pos[3];
                break;
            case 0:
                value = 0;
                scale = 1.2f;
                targetPos = pos[4];
                break;
            case 1:
                value = 0;
                scale = 0;
                targetPos = pos[0];
                break;
        }
		// The fade is not awaited, so it runs alongside the two tweens.
		SetCanvasGroupValue(value, _time);
		transform.DOMove(targetPos, _time).OnComplete(_OnSwitchCardMoveFinish);
        transform.DOScale(new Vector3(scale, scale, scale), _time).OnComplete(_OnSwitchCardScaleFinish);
        // Polls each frame until both completion callbacks have cleared their flags; only then is
        // the new order stored and the callback run.
        while (_isScaleChange || _isMove)
        {
            await new WaitForEndOfFrame();
        }
        
        SetOrder(index);
        action?.Invoke();
    }

	public async void SetCanvasGroupValue(float value, float time)
	{
		float diff = value - CanvasGroup_Self.alpha;
		// Twenty equal steps spaced time/20 seconds apart; fading from 0.5 to 1 over 0.2 s adds
		// 0.025 every 0.01 s.
		float offset = diff / 20;
		float faV = CanvasGroup_Self.alpha;
		for (int i = 0; i < 20; i++)
		{
			faV += offset;
			_SetCanvasGroupValue(faV);
			await new WaitForSeconds(time / 20f);
		}
	}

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

    public void Awake()
    {
        /*"生成代码请勿修改_Start_Init components"*/
        Anim_Self = gameObject.transform.Find("Anim_Self").GetComponent<Animator>();
        // Paths are relative to this object and nest under Anim_Self/Canvas_Self/CanvasGroup_Self;
        // a renamed child makes Find return null and GetComponent throw.
        Canvas_Self = gameObject.transform.Find("Anim_Self/Canvas_Self").GetComponent<Canvas>();
        CanvasGroup_Self = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self").GetComponent<CanvasGroup>();
        Trans_Info = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info").GetComponent<Transform>();
        Image_Item = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Image_Item").GetComponent<Image>();
        Image_ModMark = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Image_Item/Image_ModMark").GetComponent<Image>();
        Text_Name = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Name").GetComponent<Text>();
        Text_Des = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Des").GetComponent<Text>();
        Text_Index = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Index").GetComponent<Text>();
        Text_Effect = gameObject.transform.Find("Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Bottom/Text_Effect").GetComponent<Text>();
        /*"生成代码请勿修改_End_Init Components"*/
    }
}
