/*
 * A menu entry whose button runs a stored action with a click sound, unless the entry is disabled.
 * Fresh sets the action and the localized label, and the listener added in Start calls
 * OnButtonClick. Hover and selection both pass the entry to the UIGameSetPanel singleton through
 * ActiveMenuFrame, which can then switch the highlight frame with ActiveFrame. Awake finds child
 * objects by path, so the prefab's child names must match.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISetMenuElement : MonoBehaviour
{
    /// <summary>
    /// Set by Fresh and invoked on click only while the entry is enabled; when null, a click only
    /// plays the sound.
    /// </summary>
    public UnityEngine.Events.UnityAction ClickEvent;
    public bool IsBattleButton;
    
    /// <summary>
    /// Changed only through SetDisableState, which also shows or hides the Trans_Disable overlay so
    /// the flag and the visual stay in step.
    /// </summary>
    private bool _disableButton = false;
    public Transform Trans_Frame;
    public LimitedButton LimitedButton_Click;
    public Text Text_Name;
    public Transform Trans_Disable;
    public Text Text_DisableName;
    
    public void Start()
    {
        // Clearing first leaves exactly one listener, so a click calls OnButtonClick once.
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() => {
            OnButtonClick();
        });
    }

    public void Fresh(UnityEngine.Events.UnityAction action, string name, bool isBattleButton = false)
    {
        // Fresh clears the highlight and the disabled state, so a reused entry starts clean; a
        // caller that wants it disabled must call SetDisableState after Fresh.
        ActiveFrame(false);
        SetDisableState(false);
        ClickEvent = action;
        this.IsBattleButton = isBattleButton;
        // Both labels get the same text, so the name reads the same in the normal and the disabled
        // view.
        GameHelper.SetLocalization(Text_Name, name);
        GameHelper.SetLocalization(Text_DisableName, name);
    }


    public void OnButtonClick()
    {
        if (_disableButton)
        {
            return;
        }
        // The sound is requested before the action runs.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        ClickEvent?.Invoke();
    }

    public void OnSelected()
    {
        PrefabSingleton<UIGameSetPanel>.Instance.ActiveMenuFrame(this);
    }
    
    public void OnPointEnter()
    {
        // Pointer hover moves the highlight only while the cursor is visible; otherwise hover
        // events are ignored.
        if (!Cursor.visible)
        {
            return;
        }
        PrefabSingleton<UIGameSetPanel>.Instance.ActiveMenuFrame(this);
    }

    public void ActiveFrame(bool active)
    {
        Trans_Frame.gameObject.SetActive(active);
    }
    
    public void SetDisableState(bool disable)
    {
        _disableButton = disable;
        Trans_Disable.gameObject.SetActive(disable);
    }

    void Update()
    {
        
    }
    public void Awake()
    {
        // Awake runs before Start, so the button that Start wires up is filled in here; a missing
        // child path makes Find return null and GetComponent throw.
        this.Trans_Frame = ((Component) this.gameObject.transform.Find("Trans_Frame")).GetComponent<Transform>();
        this.LimitedButton_Click = ((Component) this.gameObject.transform.Find("LimitedButton_Click")).GetComponent<LimitedButton>();
        this.Text_Name = ((Component) this.gameObject.transform.Find("LimitedButton_Click/Text_Name")).GetComponent<Text>();
        this.Trans_Disable = ((Component) this.gameObject.transform.Find("Trans_Disable")).GetComponent<Transform>();
        this.Text_DisableName = ((Component) this.gameObject.transform.Find("Trans_Disable/Text_DisableName")).GetComponent<Text>();
    }

}
