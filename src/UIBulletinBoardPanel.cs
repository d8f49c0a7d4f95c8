/*
 * Shows a bulletin panel with one fixed news entry and a detail area, and lets the player close it
 * or open a matching web news page. Awake resolves every UI reference by child path, and
 * Initialize wires the three buttons. Open marks the panel open, rebuilds the entry through Fresh,
 * registers the panel with UIRoot and shows the content. Close unregisters the panel and hides the
 * content, and IsOpen tracks which of the two ran last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[ResourceConfig("UI/Prefabs/UIBulletinBoardPanel/UIBulletinBoardPanel", false)]
[AsyncLoadEnable(false)]
public class UIBulletinBoardPanel: PrefabSingleton<UIBulletinBoardPanel>
{
    public bool IsOpen;
    public List<UIBulletinElement> Elements = new List<UIBulletinElement>();
    public FastPrefabPool Pool_Elements;
    public Animator Anim_Content;
    public Button Button_Back;
    public Button Button_Close;
    public Transform Trans_Info;
    public Text Text_Title;
    public ScrollRect ScrollView_Element;
    public ScrollRect ScrollView_Des;
    public Transform Trans_Title;
    public Text Text_DesTitle;
    public Text Text_Subtitle;
    public Button Button_Web;
    public Transform Trans_Des;
    public Text Text_Tip;

    /// <summary>
    /// Listeners are removed before being added so that running this again does not stack duplicate
    /// handlers.
    /// </summary>
    protected override void Initialize()
    {
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Close();
        });

        // Unlike the close and web buttons, the back button closes without playing the button
        // sound.
        Button_Back.onClick.RemoveAllListeners();
        Button_Back.onClick.AddListener(() =>
        {
            Close();
        });
        
        Button_Web.onClick.RemoveAllListeners();
        Button_Web.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnBtnWebClick();
        });
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// Escape takes the same path as the back button and closes without a sound.
    /// </summary>
    public void OnKeyDownEscape()
    {
        Close();
    }

    public void Open()
    {
        IsOpen = true;
        Fresh();
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        // The tip is shown for any language whose name does not contain "Chinese" and hidden
        // otherwise.
        bool active = false;
        if (!Singleton<LocalizationHandler>.Instance.CurrentLanguage.Contains("Chinese"))
        {
            active = true;
        }
        Text_Tip.gameObject.SetActive(active);
    }

    public void Close()
    {
        // Hiding deactivates only the content object, and the panel's root object stays active.
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    public void Fresh()
    {
        // Elements from the previous fill go back to the pool and the list is cleared first, so
        // repeated opens reuse pooled objects instead of piling up entries; afterwards the list
        // holds exactly one element.
        Elements.ForEach(o =>
        {
            Pool_Elements.Recycle(o.transform);
        });
        Elements.Clear();

        var multiMinerBox = Pool_Elements.Alloc<UIBulletinElement>();
        
        var titlePath = new LocalizationKeyData()
        {
            InputText = "2.0.18 版本更新 "
        };
        var subTitlePath = new LocalizationKeyData()
        {
            InputText = "模组共创计划第二期启动！"
        };
        multiMinerBox.Fresh(titlePath, subTitlePath);
        Elements.Add(multiMinerBox);
        // The single entry is marked selected to match the description texts set below.
        multiMinerBox.ActiveSelected(true);
        var desTitlePath = new LocalizationKeyData()
        {
            InputText = "第二期模组共创计划，启动！"
        };
        // The description title and subtitle go straight onto the panel's own Text fields, not
        // through the element.
        GameHelper.SetLocalization(Text_DesTitle, desTitlePath);
        var SubtitlePath = new LocalizationKeyData()
        {
            InputText = "直接在游戏主界面启动编辑器"
        };
        GameHelper.SetLocalization(Text_Subtitle, SubtitlePath);
    }
    
    public void OnBtnWebClick()
    {
        // Only an exact "English" match opens the page variant with the English query parameter,
        // and every other language name gets the default page.
        if (Singleton<LocalizationHandler>.Instance.CurrentLanguage == "English")
        {
            Application.OpenURL("https://store.steampowered.com/news/app/YOUR_STEAM_APP_ID/view/4285824770218932395?l=english");
        }
        else
        {
            Application.OpenURL("https://store.steampowered.com/news/app/YOUR_STEAM_APP_ID/view/4285824770218932395");
        }
    }
    #region UI代码生成
    protected override void Awake()
    {
        // Each lookup uses a fixed child path, so if a child is renamed or moved, Find returns
        // null and the GetComponent call throws.
        Pool_Elements = this.gameObject.transform.Find("Pool_Elements").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Button_Back = this.gameObject.transform.Find("Anim_Content/Button_Back").GetComponent<Button>();
        Button_Close = this.gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Trans_Info = this.gameObject.transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        Text_Title = this.gameObject.transform.Find("Anim_Content/Trans_Info/Text_Title").GetComponent<Text>();
        ScrollView_Element = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Element").GetComponent<ScrollRect>();
        ScrollView_Des = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Des").GetComponent<ScrollRect>();
        Trans_Title = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Des/Viewport/Content/Trans_Title").GetComponent<Transform>();
        Text_DesTitle = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Des/Viewport/Content/Trans_Title/Text_DesTitle").GetComponent<Text>();
        Text_Subtitle = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Des/Viewport/Content/Trans_Title/Text_Subtitle").GetComponent<Text>();
        Button_Web = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Des/Viewport/Content/Trans_Title/Button_Web").GetComponent<Button>();
        Trans_Des = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Des/Viewport/Content/Trans_Des").GetComponent<Transform>();
        Text_Tip = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Des/Viewport/Content/Trans_Des/Text_Tip").GetComponent<Text>();
        // The base Awake runs last, so every reference above is set before the base class runs its
        // own Awake logic.
        base.Awake();
    }
    #endregion UI代码生成
}
