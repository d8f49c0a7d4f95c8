/*
 * Awake binds a two-page prompt popup to fixed hierarchy paths: the content animator, and each
 * page's transform, title text and description text. It then calls the base Awake, and Initialize
 * only hides the content root. No method here fills the texts or switches pages, so other code
 * drives the popup through these public fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示弹窗1
/// </summary>
[ResourceConfig("UI/Prefabs/UIPromptMessagePanel/UIPromptPanel")]
public class UIPromptPanel : PrefabSingleton<UIPromptPanel>
{
    public Animator Anim_Content;
    
    public Transform Trans_PageOne;
    public Text Text_TitleOne;
    public Text Text_DesOne;
    
    public Transform Trans_PageTwo;
    public Text Text_TitleTwo;
    public Text Text_DesTwo;

    #region UI设置

    protected override void Initialize()
    {
        Anim_Content.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 设置处理
    /// </summary>
    protected override void Awake()
    {
        // Each path must match the prefab, or Find returns null and GetComponent throws before
        // base.Awake runs.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_PageOne = gameObject.transform.Find("Anim_Content/BG/Trans_PageOne").GetComponent<Transform>();
        Text_TitleOne = gameObject.transform.Find("Anim_Content/BG/Trans_PageOne/Text_TitleOne").GetComponent<Text>();
        Text_DesOne = gameObject.transform.Find("Anim_Content/BG/Trans_PageOne/Text_DesOne").GetComponent<Text>();
        Trans_PageTwo = gameObject.transform.Find("Anim_Content/BG/Trans_PageTwo").GetComponent<Transform>();
        Text_TitleTwo = gameObject.transform.Find("Anim_Content/BG/Trans_PageTwo/Text_TitleTwo").GetComponent<Text>();
        Text_DesTwo = gameObject.transform.Find("Anim_Content/BG/Trans_PageTwo/Text_DesTwo").GetComponent<Text>();
        
        base.Awake();
    }

    #endregion
}
