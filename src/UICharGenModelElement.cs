/*
 * Drives one selectable tile in a character-creation model list. Fresh clears any cached model and
 * waits for the end of the frame. It then stores the entry, its callback and the parent
 * ScrollRect, rebinds the button and loads the head icon. The first click after Fresh loads the
 * role model and shows the first frame of its "idle" animation in the idle image. It then reports
 * the tile through ClickCallBack, and later clicks reuse the cached model until Clear recycles it.
 * Drag and scroll events that land on the tile are passed on to the stored ScrollRect, so the list
 * still scrolls.
 */
using GamePlayEvent;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UICharGenModelElement : MonoBehaviour
{
    /// <summary>
    /// Set by Fresh; OnButtonClick reads its model fields directly, so Fresh must have received
    /// non-null data before the button is clicked.
    /// </summary>
    public CharacterCreationData Data;
    public UnityAction<UICharGenModelElement> ClickCallBack;
    /// <summary>
    /// Model instance loaded on the first click; while it is non-null, clicks skip loading and go
    /// straight to ClickCallBack.
    /// </summary>
    private GameObject _cacheModel;
    private ScrollRect _scrollRect;
    public Image Image_Head;
    public Image Image_idel;
    public Image Image_arrow;
    public Button Button_Click;

    /// <summary>
    /// Clear runs first so a reused tile drops the previous entry's model. Everything after the
    /// awaited end of frame, including the new bindings, happens a frame later.
    /// </summary>
    public async Task Fresh(CharacterCreationData data, UnityAction<UICharGenModelElement> callBack, ScrollRect scrollRect)
    {
        Clear();
        await new WaitForEndOfFrame();
        _scrollRect = scrollRect;
        Data = data;
        ClickCallBack = callBack;
        // Listeners are removed before adding one, so repeated Fresh calls on a pooled tile don't
        // stack click handlers.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });
        // The idle image stays hidden until a click resolves a sprite for it.
        Image_idel.enabled = false;
        Sprite loadSpr = null;
        // With no data or no icon key, Image_Head keeps whatever sprite, size and enabled state it
        // already had.
        if (Data != null && Data.HeadIconReferenece != null&&!string.IsNullOrEmpty(Data.HeadIconReferenece.Key))
        {
            await ResourceLibraryHelper.GetResLoad(Data.HeadIconReferenece, (o) => { loadSpr = o; });
            if (loadSpr != null)
            {
                // The image is sized to the sprite's own rect, e.g. a 64x80 sprite gives sizeDelta
                // (64, 80); a failed load leaves the size alone and disables the image instead.
                Image_Head.rectTransform.sizeDelta = loadSpr.rect.size;
            }
            Image_Head.sprite = loadSpr;
            Image_Head.enabled = loadSpr != null;
        }
    }

    /// <summary>
    /// async void, so callers can't await it; on a first click ClickCallBack fires only after the
    /// model and sprite loads finish.
    /// </summary>
    public async void OnButtonClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if(_cacheModel == null)
        {
            SpriteConfigData spriteConfig = null;
            // A model name takes precedence over the resource reference; with neither, no model
            // loads and the idle image ends up hidden.
            if (!string.IsNullOrEmpty(Data.RoleModelName))
            {
                await MODHelper.LoadRoleModel(Data.RoleModelName,(o) => { _cacheModel = o; });
            }
            else if (Data.RoleModelReference != null && !string.IsNullOrEmpty(Data.RoleModelReference.Key))
            {
                await ResourceLibraryHelper.GetResLoad(Data.RoleModelReference, true, (o) => { _cacheModel = o; });
            }

            if (_cacheModel != null)
            {
                // If this child path or the animation component is absent, spriteConfig stays null
                // and the idle image is disabled.
                Transform tSprite = _cacheModel.transform.Find("Scale/Sprite_Render");
                if(tSprite!=null)
                {
                    PlaySpriteAnimation spriteAnimation = tSprite.GetComponent<PlaySpriteAnimation>();
                    if (spriteAnimation != null&&spriteAnimation.AnimationList!=null)
                    {
                        // Only the first frame of the animation keyed "idle" is used as the still
                        // preview.
                        SpriteAnimationData animationData = spriteAnimation.AnimationList.Find(o=>o.Key=="idle");
                        if(animationData!=null&& animationData.SpriteDatas!=null && animationData.SpriteDatas.Count>0)
                        {
                            spriteConfig = animationData.SpriteDatas[0];
                        }
                    }
                }
            }
            
            Sprite sprite = null;
            if (spriteConfig != null&& spriteConfig.AnimSprite!=null)
            {
                await ResourceLibraryHelper.GetResLoad(spriteConfig.AnimSprite, (o) => { sprite = o; });
            }
            // The loaded AnimSprite is preferred; the config's direct Sprite is the fallback when
            // that load yields nothing.
            if (sprite == null&& spriteConfig!=null)
            {
                sprite = spriteConfig.Sprite;
            }
            Image_idel.enabled = sprite != null;
            Image_idel.sprite = sprite;
        }
        // Fires whether or not a model or sprite was found.
        ClickCallBack?.Invoke(this);
    }

    /// <summary>
    /// Hands the cached model to Recycle and drops the reference so the next click loads it again.
    /// </summary>
    public void Clear()
    {
        if(_cacheModel != null)
        {
            _cacheModel.transform.Recycle();
            _cacheModel = null;
        }
    }

    /// <summary>
    /// Requires Fresh to have run, since _scrollRect is only set there.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    /// <summary>
    /// Toggles the image's GameObject, separate from Image.enabled set on click; the idle sprite
    /// shows only when both are on.
    /// </summary>
    public void ActiveIdel(bool active)
    {
        Image_idel.gameObject.SetActive(active);
    }

    /// <summary>
    /// Children are found by fixed paths and override any inspector values; a missing child makes
    /// GetComponent throw.
    /// </summary>
    public void Awake()
    {
        Image_Head = transform.Find("mask/Image_Head").GetComponent<Image>();
        Image_idel = transform.Find("Image_idel").GetComponent<Image>();
        Image_arrow = transform.Find("Image_arrow").GetComponent<Image>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
    }
}
