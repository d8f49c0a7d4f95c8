/*
 * Singleton panel that shows a generic editor for one MOD_ES3Data. Open builds a top-level content
 * block under Trans_Content, has the shared UIVisualElementPool draw the data into it, and then
 * shows the panel. Close hides the panel and clears that pool. IsOpen and Data track the current
 * session between the two calls.
 */
using UnityEngine;
using UnityEngine.UI;

[ResourceConfigAttribute("UI/Prefabs/UIModuleEditorPanel/UICommonEditorPanel", false)]
public class UICommonEditorPanel : PrefabSingleton<UICommonEditorPanel>
{
    public MOD_ES3Data Data;
    public bool IsOpen = false;

    public FastPrefabPool Pool_MenuBtn;
    public Animator Anim_Content;
    public Button Button_Return;
    public Button Button_Save;
    public Transform Trans_Content;

    protected override void Initialize()
    {
        // Starts hidden, and only Open shows the content.
        Anim_Content.gameObject.SetActive(false);
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() =>
        {
            // Plays the normal button sound, then closes.
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Close();
        });
        Button_Save.onClick.RemoveAllListeners();
        Button_Save.onClick.AddListener(() =>
        {
        });
    }

    public void Open(MOD_ES3Data data)
    {
        IsOpen = true;
        Data = data;
        // Creates the top-level container with an empty title. Its ChildContent is where the
        // data's UI is drawn.
        var accordion = PrefabSingleton<UIVisualElementPool>.Instance.CreatFirstClassContent(Trans_Content, "", null);
        PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI(data, accordion.ChildContent.transform);
        // Shown only after drawing, so the content appears already filled.
        Anim_Content.gameObject.SetActive(true);
    }

    public void Close()
    {
        IsOpen = false;
        Data = null;
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIVisualElementPool>.Instance.Clear();
    }

    protected override void Awake()
    {
        this.Pool_MenuBtn = this.gameObject.transform.Find("Pool_MenuBtn").GetComponent<FastPrefabPool>();
        this.Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        this.Button_Return = this.gameObject.transform.Find("Anim_Content/Button_Return").GetComponent<Button>();
        this.Button_Save = this.gameObject.transform.Find("Anim_Content/Button_Save").GetComponent<Button>();
        this.Trans_Content = this.gameObject.transform.Find("Anim_Content/Content/Trans_Content").GetComponent<Transform>();
        base.Awake();
    }
}
