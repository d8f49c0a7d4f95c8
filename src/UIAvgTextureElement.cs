/*
 * Shows a close-up picture as one entry of the same text view, following the IAvgPreCalc pattern.
 * Its height is read from the current RectTransform size without a relayout, and it has no
 * direction or speaking animation. It dims its picture and background with the panel's hide colour
 * when it becomes an older entry. Fresh either fades the CanvasGroup in over half a second and
 * waits for it, or shows it at once when skipping. RecordFresh only sets the picture at native
 * size for the record view.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIAvgTextureElement : MonoBehaviour, IAvgPreCalc
{
    public CanvasGroup ElementGroup;
    public int Index;
    public Image Image_CloseUpBg;
    public Image Image_ShowImg;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// The text argument is ignored; the height is whatever the current layout gives.
    /// </summary>
    public float CaclRectHeight(string text = null)
    {
        var rect = transform as RectTransform;
        return rect.sizeDelta.y;
    }

    /// <summary>
    /// ElementGroup may be unassigned, so it is looked up here and in Fresh before use.
    /// </summary>
    public void SetElementShow(bool isShow)
    {
        if (ElementGroup == null)
        {
            ElementGroup = transform.GetComponent<CanvasGroup>();
        }

        if (isShow)
        {
            ElementGroup.alpha = 1f;
        }
        else
        {
            ElementGroup.alpha = 0f;
        }
    }

    public void SetElementShowState(bool isOldEle)
    {
        if (isOldEle)
        {
            Image_ShowImg.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
            Image_CloseUpBg.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
        }
        else
        {
            Image_ShowImg.color = Color.white;
            Image_CloseUpBg.color = Color.white;
        }
    }

    /// <summary>
    /// This element has no left or right layout, so the direction changes nothing.
    /// </summary>
    public void SetElementDir(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir dir)
    {
    }

    /// <summary>
    /// This element has no speaking animation to return.
    /// </summary>
    public void ClearSpeakAnim()
    {
    }
    
    public async Task Fresh(Sprite showSpr, bool isSkip = false)
    {
        SetElementShowState(false);
        Image_ShowImg.sprite = showSpr;

        if (ElementGroup == null)
        {
            ElementGroup = transform.GetComponent<CanvasGroup>();
        }
        
        if (!isSkip)
        {
            // The fade runs for 0.5 seconds and the method waits the same 0.5 seconds, so a caller
            // awaiting Fresh resumes about when the fade ends.
            ElementGroup.DOFade(1f, 0.5f);
            await new WaitForSeconds(0.5f);
        }
        else
        {
            ElementGroup.alpha = 1f;
        }
    }

    /// <summary>
    /// Only the sprite and its size change here. Tint and alpha stay as they were.
    /// </summary>
    public async Task RecordFresh(Sprite showSpr)
    {
        Image_ShowImg.sprite = showSpr;
        Image_ShowImg.SetNativeSize();
    }

    public void Awake()
    {
        Image_CloseUpBg = gameObject.transform.Find("Image_CloseUpBg").GetComponent<Image>();
        Image_ShowImg = gameObject.transform.Find("Image_CloseUpBg/Image_ShowImg").GetComponent<Image>();
    }
}
