/*
 * Shows one scenario entry of the text view: a title, a description and, when the scenario has an
 * icon, a head portrait whose expression follows the relation state. Through IAvgPreCalc it can
 * also measure its height for given text, show or hide itself through CanvasGroup alpha, dim
 * itself as an older entry and return its pooled speaking animations. FreshContent resets the
 * entry to hidden, fills it and loads the icon asynchronously when a key is given. It replays the
 * Show animation only when the content text changed and adds one speaking-animation instance.
 * Awake must run first, because every field is found there by child path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class UIAvgScenarioContentElement : MonoBehaviour, IAvgPreCalc
{
    public List<Transform> SpeakAnims = new List<Transform>();

    public FastPrefabPool Pool_SpeakAnim;
    public Image Image_FillImg;
    public Transform Trans_GroupTrs;
    public UIImageSwitch ImageSwitch_BlackMask;
    public Transform Trans_SpeakAnimCotent;
    public UIImageSwitch ImageSwitch_TitleBg;
    public Text Text_TitTxt;
    public Transform Trans_Content;
    public Text Text_ContentStr;
    public Image Image_HeadIcon;
    public UIImageSwitch ImageSwitch_NpcExpression;

    public CanvasGroup _group;
    /// <summary>
    /// Looks up the CanvasGroup on first access and returns the cached one on later reads.
    /// </summary>
    public CanvasGroup ElementGroup
    {
        get
        {
            if (_group == null)
            {
                _group = transform.GetComponent<CanvasGroup>();
            }

            return _group;
        }
    }
    
    public int Index;

    /// <summary>
    /// Writes the text into the content label and forces an immediate layout rebuild so the
    /// RectTransform size reflects it. It then returns the resulting height. The label keeps the
    /// measured text afterwards.
    /// </summary>
    public float CaclRectHeight(string text = null)
    {
        var rect = transform as RectTransform;
        Text_ContentStr.text = text;
        LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
        return rect.sizeDelta.y;
    }
    
    public Transform GetElementTrs()
    {
        return transform;
    }
    
    public void SetElementShow(bool isShow)
    {
        if (isShow)
        {
            ElementGroup.alpha = 1f;
        }
        else
        {
            ElementGroup.alpha = 0f;
        }
    }

    /// <summary>
    /// Older entries are tinted with the panel's EleHideColor on the title background, title,
    /// content, head icon and expression. Current entries are reset to white. The fill image and
    /// black mask are not tinted.
    /// </summary>
    public void SetElementShowState(bool isOldEle)
    {
        var image = ImageSwitch_TitleBg.GetComponent<Image>();
        var npcExpressionImg = ImageSwitch_NpcExpression.GetComponent<Image>();
        
        if (isOldEle)
        {
            image.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
            Text_TitTxt.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
            Text_ContentStr.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
            Image_HeadIcon.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
            npcExpressionImg.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
        }
        else
        {
            image.color = Color.white;
            Text_TitTxt.color = Color.white;
            Text_ContentStr.color = Color.white;
            Image_HeadIcon.color = Color.white;
            npcExpressionImg.color = Color.white;
        }
    }

    /// <summary>
    /// This element has no left or right layout, so the direction changes nothing.
    /// </summary>
    public void SetElementDir(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir dir)
    {
    }
    
    /// <summary>
    /// FreshContent calls this first, so only the speaking animation it adds afterwards stays on
    /// this entry.
    /// </summary>
    public void ClearSpeakAnim()
    {
        for (int i = 0; i < SpeakAnims.Count; i++)
        {
            Pool_SpeakAnim.Recycle(SpeakAnims[i]);
        }
        SpeakAnims.Clear();
    }

    /// <summary>
    /// Bottom-centre pivot for mesh maps and top-centre otherwise, so a height change extends the
    /// entry upward or downward respectively. A non-RectTransform leaves the pivot untouched.
    /// </summary>
    public void SetMeshMapPivot(bool isMeshMap)
    {
        var rect = transform as RectTransform;
        
        if (rect == null) return;
        
        if (isMeshMap)
        {
            rect.pivot = new Vector2(0.5f, 0f);
        }
        else
        {
            rect.pivot = new Vector2(0.5f, 1f); 
        }
    }
    
    public async Task FreshContent(TextScenarioContentViewData data, Sprite defaultIcon = null, bool isMeshMap = false)
    {
        // The previous content text is kept so the Show animation plays only when the description
        // actually changes.
        var cacheStr = Text_ContentStr.text;

        ClearSpeakAnim();
        SetElementShowState(false);
        
        SetMeshMapPivot(isMeshMap);
        
        ImageSwitch_BlackMask.gameObject.SetActive(true);
        Trans_SpeakAnimCotent.gameObject.SetActive(false);

        // The entry starts invisible. Nothing in this method restores alpha, so a caller must show
        // it, for example through SetElementShow(true).
        ElementGroup.alpha = 0f;

        // With null Data, the title and content keep whatever text the previous fill left.
        if (data.Data != null && data.Data.ScenarioTitle != null)
        {
            Text_TitTxt.text = data.Data.ScenarioTitle.GetValue();
        }

        if (data.Data != null)
        {
            Text_ContentStr.text = data.Data.GetDescription();
        }
        
        Sprite headIcon = null;
        // Without an icon, the portrait parts are hidden and image index 0 is used for the title
        // background and mask. With an icon, index 1 is used.
        if (data.ScenarioIcon == null)
        {
            Image_FillImg.gameObject.SetActive(false);
            Image_HeadIcon.gameObject.SetActive(false);
            ImageSwitch_NpcExpression.gameObject.SetActive(false);
            ImageSwitch_TitleBg.SetImage(0);
            ImageSwitch_BlackMask.SetImage(0);
        }
        else
        {
            ImageSwitch_NpcExpression.gameObject.SetActive(true);
            Image_FillImg.gameObject.SetActive(true);
            Image_HeadIcon.gameObject.SetActive(true);
            ImageSwitch_TitleBg.SetImage(1);
            ImageSwitch_BlackMask.SetImage(1);
            
            // An empty key falls back to defaultIcon, which defaults to null.
            if (string.IsNullOrEmpty(data.ScenarioIcon.Key))
            {
                headIcon = defaultIcon;
            }
            else
            {
                // headIcon is assigned inside the load callback and read after the await.
                await ResourceLibraryHelper.GetResLoad(data.ScenarioIcon, (Sprite o) =>
                {
                    headIcon = o;
                });
            }
            
            Image_HeadIcon.sprite = headIcon;
            // Sizes the head icon to the sprite's own pixel size.
            Image_HeadIcon.SetNativeSize();

            // Maps the relation state to an expression image: Normal 0, Trust 1, Fear 2, Hatred 3.
            // Any other state keeps the previously shown image.
            switch (data.State)
            {
                case ERelationState.Trust:
                    ImageSwitch_NpcExpression.SetImage(1);
                    break;
                case ERelationState.Normal:
                    ImageSwitch_NpcExpression.SetImage(0);
                    break;
                case ERelationState.Fear:
                    ImageSwitch_NpcExpression.SetImage(2);
                    break;
                case ERelationState.Hatred:
                    ImageSwitch_NpcExpression.SetImage(3);
                    break;
            }
        }
        
        var anim = gameObject.GetComponent<Animator>();
        // Refilling with an unchanged description does not restart Show. An object without an
        // Animator never plays it.
        if (cacheStr != Text_ContentStr.text && anim != null)
        {
            anim.Play("Show", 0, 0f);
        }

        // One speaking animation is taken per fill and tracked in SpeakAnims for ClearSpeakAnim.
        // Its Animator gets SpeakEnd set to true.
        var animTrs = Pool_SpeakAnim.Alloc<Transform>();
        var trs = animTrs.GetComponent<Animator>();
        SpeakAnims.Add(animTrs);
        trs.SetBool("SpeakEnd", true);
    }

    public void Awake()
    {
        Pool_SpeakAnim = gameObject.transform.Find("Pool_SpeakAnim").GetComponent<FastPrefabPool>();
        Image_FillImg = gameObject.transform.Find("Image_FillImg").GetComponent<Image>();
        Trans_GroupTrs = gameObject.transform.Find("Trans_GroupTrs").GetComponent<Transform>();
        ImageSwitch_BlackMask = gameObject.transform.Find("Trans_GroupTrs/ImageSwitch_BlackMask").GetComponent<UIImageSwitch>();
        Trans_SpeakAnimCotent = gameObject.transform.Find("Trans_GroupTrs/Trans_SpeakAnimCotent").GetComponent<Transform>();
        ImageSwitch_TitleBg = gameObject.transform.Find("Trans_GroupTrs/ImageSwitch_TitleBg").GetComponent<UIImageSwitch>();
        Text_TitTxt = gameObject.transform.Find("Trans_GroupTrs/ImageSwitch_TitleBg/Text_TitTxt").GetComponent<Text>();
        Trans_Content = gameObject.transform.Find("Trans_GroupTrs/ImageSwitch_TitleBg/Trans_Content").GetComponent<Transform>();
        Text_ContentStr = gameObject.transform.Find("Trans_GroupTrs/ImageSwitch_TitleBg/Trans_Content/Text_ContentStr").GetComponent<Text>();
        Image_HeadIcon = gameObject.transform.Find("Trans_GroupTrs/ImageSwitch_TitleBg/Image_HeadIcon").GetComponent<Image>();
        ImageSwitch_NpcExpression = gameObject.transform.Find("Trans_GroupTrs/ImageSwitch_TitleBg/ImageSwitch_NpcExpression").GetComponent<UIImageSwitch>();
    }
}
