/*
 * Shows a tutorial hint panel with a speaker portrait, a title and two localized texts, and plays
 * a voice line for it. Open fills the content, shows it and awaits the voice. After that,
 * LateUpdate keeps the content visible only while IsShowMainPanel allows, until Close clears
 * IsOpen.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UITutorialRecordPanel/UITutorialRecordPanel"), AsyncLoadEnable(false)]
public class UITutorialRecordPanel : PrefabSingleton<UITutorialRecordPanel>
{
    public bool IsOpen = false;
    public Animator Anim_Content;
    public Transform Trans_Info;
    public Transform Trans_Head;
    public Image Image_Head;
    public Text Text_Title;

    public Text Text_Des;

    public Text Text_Teach;

    protected override void Initialize()
    {
  
    }

    protected override void Uninitialize()
    {

    }
    /// <summary>
    /// The returned task completes when the voice playback awaited here does; an empty speaker
    /// falls back to the configured default role. Fresh is not awaited, so the portrait may appear
    /// after the panel is already shown.
    /// </summary>
    public async Task Open(TextureResourceReference textureResourceReference, LocalizationKeyData title , LocalizationKeyData des , LocalizationKeyData teachInfo , String speaker)
    {
        IsOpen = true;
        Fresh(textureResourceReference , title ,des , teachInfo);
        Anim_Content.gameObject.SetActive(true);
        string speakerRole = speaker;
        if(string.IsNullOrEmpty(speaker)) {
            speakerRole = VoiceConfig.Instance.DefaultSpeakerRole;
        }
        // The spoken text is the localized value of des.
        string content = des.GetValue();
        await PrefabSingleton<AudioManager>.Instance.PlayVoice(speakerRole, content);
    }
    public void Close()
    {
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    public async void Fresh(TextureResourceReference textureResourceReference, LocalizationKeyData title, LocalizationKeyData des, LocalizationKeyData teachInfo)
    {
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(textureResourceReference, (Sprite o) =>
        {
            loadSpr = o;
        });
        // The head area is hidden when the texture yields no sprite.
        Trans_Head.gameObject.SetActive(loadSpr != null);
        Image_Head.sprite = loadSpr;
        GameHelper.SetLocalization(Text_Title, title);
        GameHelper.SetLocalization(Text_Des, teachInfo);
        GameHelper.SetLocalization(Text_Teach, des);
    }

    public void ActivePanel(bool active)
    {
        Anim_Content.gameObject.SetActive(active);
    }
    /// <summary>
    /// Runs every frame while open, so visibility keeps following the other panels' state instead
    /// of being set once.
    /// </summary>
    private void LateUpdate()
    {
        if (IsOpen)
        {
            ActivePanel(IsShowMainPanel);
        }
    }

    /// <summary>
    /// The checks run in order and the first hit decides. No controllable map hero hides the panel.
    /// An open map view or module menu shows it even if a later panel is also open. An open shop,
    /// room, dice or tutorial content panel hides it.
    /// </summary>
    public bool IsShowMainPanel
    {
        get
        {
            if (BattleHelper.MapHero == null)
                return false;

            if (!BattleHelper.MapHero.IsEnableControl)
                return false;

            if (PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
                return true;

            if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
                return true;

            if (PrefabSingleton<UIShopPanel>.Instance.IsOpen)
                return false;

            if (PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen)
                return false;

            if (PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
                return false;

            if (PrefabSingleton<UITutorialContentPanel>.Instance.IsOpen)
                return false;


            return true;
        }
    }

    /// <summary>
    /// References are looked up by child path before the base Awake runs, so renaming the prefab's
    /// children breaks them.
    /// </summary>
    protected override void Awake()
    {
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Info = this.gameObject.transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        Trans_Head = this.gameObject.transform.Find("Anim_Content/Trans_Info/Title/Trans_Head").GetComponent<Transform>();
        Image_Head = this.gameObject.transform.Find("Anim_Content/Trans_Info/Title/Trans_Head/Image_Head").GetComponent<Image>();
        Text_Title = this.gameObject.transform.Find("Anim_Content/Trans_Info/Title/Text_Title").GetComponent<Text>();
        Text_Des = this.gameObject.transform.Find("Anim_Content/Trans_Info/Des/Text_Des").GetComponent<Text>();
        Text_Teach = this.gameObject.transform.Find("Anim_Content/Trans_Info/Des/Text_Teach").GetComponent<Text>();
        base.Awake();
    }

}
