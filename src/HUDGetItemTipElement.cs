/*
 * Drives one item-pickup tip that is reused between pickups. SetElement resets its position and
 * alpha, stores a finish callback and loads the item's icon asynchronously. PlayFadeOutAnim later
 * plays a FadeOut animation whose speed grows with the queue length, then passes the element back
 * through the callback. Awake must run first, because the other methods use the Animator and Image
 * it looks up.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class HUDGetItemTipElement : MonoBehaviour
{
    [NonSerialized] public Animator Anim_Root;
    [NonSerialized] public Image Image_Icon;

    public bool IsPlayingFadeOutAnim = false;
    public UnityAction<HUDGetItemTipElement> AnimFinishCallback;
    public float AnimCloseTime = 2;
    
    public void Reset()
    {
        IsPlayingFadeOutAnim = false;
        AnimFinishCallback = null;
        Anim_Root.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -10);
        Anim_Root.GetComponent<CanvasGroup>().alpha = 0;
    }
    
    public async void SetElement(int itemId, UnityAction<HUDGetItemTipElement> animFinishCallback)
    {
        // Reset clears the callback, so the callback can only be assigned after this call.
        Reset();
        AnimFinishCallback = animFinishCallback;

        var itemData = ResManager.Instance.ItemFactory.Find(itemId);
        if (itemData != null)
        {
            Sprite loadSpr = null;
            await ResourceLibraryHelper.GetResLoad(itemData.IconPathReference, (o) =>
            {
                loadSpr = o;
            });
            Image_Icon.sprite = loadSpr;
        }
        
        IsPlayingFadeOutAnim = false;
        AnimFinishCallback = animFinishCallback;
    }

    public async Task PlayFadeOutAnim(int maxQueueCount)
    {
        // A second call while the fade is running returns at once, so the callback fires once per
        // fade.
        if (IsPlayingFadeOutAnim) return;
        IsPlayingFadeOutAnim = true;
        
        float maxCount;
        // Up to 5 queued tips play at normal speed. Above that the speed is queue/5*2: 6 gives
        // 2.4, 12 gives 4.8, and 13 or more gives at least 5.2, which skips the animation and
        // invokes the callback immediately.
        if (maxQueueCount <= 5)
        {
            maxCount = 1;
        }
        else
        {
            maxCount = maxQueueCount / 5f * 2;
        }
        if (maxCount < 5)
        {
            Anim_Root.speed = maxCount;
            Anim_Root.Play("FadeOut", 0, 0);
            // The wait shrinks as the speed rises, e.g. AnimCloseTime 2 at speed 4 waits 0.5 s,
            // with 0.1 s as the lowest wait.
            float waitTime = AnimCloseTime / maxCount;
            if (waitTime < 0.1f)
            {
                waitTime = 0.1f;
            }
            
            await new WaitForSeconds(waitTime);
        }

        AnimFinishCallback?.Invoke(this);
        IsPlayingFadeOutAnim = false;
    }
    
    public void Awake()
    {
        Anim_Root = gameObject.transform.Find("Anim_Root") .GetComponent<Animator>();
        Image_Icon = gameObject.transform.Find("Anim_Root/Image_Icon") .GetComponent<Image>();
    }
}
