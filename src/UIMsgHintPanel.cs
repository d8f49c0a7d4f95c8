/*
 * Shows a short hint message that closes on its own after a delay, or on a mask click when
 * requested. A counter gives each ShowPopup call a number, so only the newest call closes the
 * panel. Close plays a Hide animation and waits for it before unregistering and deactivating the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using System;

[ResourceConfig(("UI/Prefabs/UIMsgHintPanel/UIMsgHintPanel"))]
[AsyncLoadEnable(false)]
public class UIMsgHintPanel : PrefabSingleton<UIMsgHintPanel>
{
    public bool IsOpen = false;
    /// <summary>
    /// Lets OnButtonClick forward clicks only while a click-to-close popup is showing.
    /// </summary>
    private bool _needClick = false;
    /// <summary>
    /// Increases on every ShowPopup call. A waiting call whose number no longer matches has been
    /// replaced and leaves the panel alone.
    /// </summary>
    private int _showVersion = 0;

    public Animator Anim_Content;
    public Button Button_Mask;
    public Transform Trans_Content;
    public Text Text_Content;

    public async Task ShowPopup(string contentKey, bool needClick = false)
    {
        await ShowPopup(new LocalizationGlobalKeyData()
        {
            InputText = contentKey
        }, needClick);
    }

    public async Task ShowPopup(LocalizationKeyData contentKey, bool needClick = false)
    {
        IsOpen = true;
        Text_Content.text = contentKey.GetValue();
        UIRoot.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        _needClick = needClick;
        bool closePanel = false;
        // For example, call A gets 1 and call B, made a second later, gets 2. When A's wait ends,
        // 1 no longer matches 2, so A skips Close and B's text stays up.
        int version = ++_showVersion;
        Button_Mask.onClick.RemoveAllListeners();
        if(needClick == true)
        {
            Button_Mask.onClick.AddListener(() =>
            {
                closePanel = true;
            });
        }
        else
        {
            // Timed popups never enter the loop below. They wait 1.5 seconds and go straight to
            // the version check.
            await new WaitForSeconds(1.5f);
            closePanel = true;
        }
        while (!closePanel && version == _showVersion)
        {

            await new WaitForEndOfFrame();
        }
        if (version == _showVersion)
        {
            await Close();
        }
    }

    /// <summary>
    /// Forwards to the mask listener only in click-to-close mode. Otherwise the mask has no
    /// listener, because ShowPopup removed them all.
    /// </summary>
    public void OnButtonClick()
    {
        if (!_needClick)
        {
            return;
        }

        Button_Mask.onClick.Invoke();
    }

    /// <summary>
    /// Waits 0.5 seconds so the Hide animation can play before the panel is unregistered and
    /// deactivated.
    /// </summary>
    public async Task Close()
    {
        Anim_Content.Play("Hide");
        await new WaitForSeconds(0.5f);
        UIRoot.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
        IsOpen = false;
        _needClick = false;
    }

    protected override void Awake()
    {
        this.Anim_Content = (this.gameObject.transform.Find("Anim_Content")).GetComponent<Animator>();
        this.Button_Mask = (this.gameObject.transform.Find("Anim_Content/Button_Mask")).GetComponent<Button>();
        this.Trans_Content = (this.gameObject.transform.Find("Anim_Content/Trans_Content")).GetComponent<Transform>();
        this.Text_Content = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Text_Content")).GetComponent<Text>();
        base.Awake();
    }
}
