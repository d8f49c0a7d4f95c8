/*
 * Shows one skill row with id, name, description, comment and icon, and wires its delete, edit and
 * import buttons to the bound wrapper. Each Fresh overload first calls _Fresh, which stores the
 * wrapper and rebinds the buttons at once. It then awaits the icon load and only after that fills
 * the texts and sprite. Awake has to run before Fresh, because it resolves every child reference
 * by path.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBattleSkillElement : MonoBehaviour
{
    /// <summary>
    /// Latest wrapper given to Fresh. The button handlers read it when clicked, and the check after
    /// the icon load compares against it.
    /// </summary>
    public VE_BaseWrapper Wrapper = null;

    public Transform Trans_Left;
    public Text Text_Id;
    public Transform Trans_Icon;
    public Image Image_Skill;
    public Text Text_Name;
    public Text Text_Des;
    public Text Text_Comment;
    public Transform Trans_Right;
    public Button Button_Del;
    public Button Button_Editor;
    public Button Button_Import;

    /// <summary>
    /// Fresh can run again while an earlier icon load is still pending. Because _Fresh replaces
    /// Wrapper before the await, the earlier call finds Wrapper changed and returns without writing
    /// stale text over the newer row.
    /// </summary>
    public async void Fresh(VE_MonsterSkillWrapper wrapper, UnityAction action,ECreatorMode mode)
    {
        _Fresh(wrapper, action, mode);
        await wrapper.LoadIcon();
        if (Wrapper != wrapper) return;
        Text_Id.text = wrapper.Id.ToString();
        Text_Name.text = wrapper.Name;
        Text_Des.text = wrapper.Des;
        Text_Comment.text = wrapper.Comment;
        Image_Skill.sprite = wrapper.Icon;
    }

    public async void Fresh(VE_BattleSkillWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        _Fresh(wrapper, action,mode);
        await wrapper.LoadIcon();
        if (Wrapper != wrapper) return;
        Text_Id.text = wrapper.Id.ToString();
        Text_Name.text = wrapper.Name;
        Text_Des.text = wrapper.Des;
        Text_Comment.text = wrapper.Comment;
        Image_Skill.sprite = wrapper.Icon;
    }

    /// <summary>
    /// Runs synchronously, so the buttons act on the new wrapper before its icon has loaded.
    /// Clearing each button before adding a listener keeps repeated Fresh calls from stacking
    /// handlers that would fire more than once per click.
    /// </summary>
    void _Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper;
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener
            (
                () =>
                {
                    // Delete runs before the caller's callback, so the callback runs after the
                    // delete call has returned.
                    OnClickRemove();
                    action?.Invoke();
                }
            );

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => _OnClickImport());
        // Only one group is usable: BuiltIn mode enables only Import, and any other mode enables
        // only Delete and Editor.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
    }

    void OnClickEditor()
    {
        Wrapper.Editor();
    }

    void OnClickRemove()
    {
        Wrapper.Delete();
    }

    void _OnClickImport()
    {
        Wrapper.Import();
    }

    public void Awake()
    {
        // Paths are relative to this object. A missing child makes Find return null and
        // GetComponent throw, and these lookups replace any references set in the Inspector.
        this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>();
        this.Trans_Icon = this.gameObject.transform.Find("Trans_Left/Trans_Icon").GetComponent<Transform>();
        this.Image_Skill = this.gameObject.transform.Find("Trans_Left/Trans_Icon/Image_Skill").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Left/Text_Name").GetComponent<Text>();
        this.Text_Des = this.gameObject.transform.Find("Trans_Left/Text_Des").GetComponent<Text>();
        this.Text_Comment = this.gameObject.transform.Find("Trans_Left/Text_Comment").GetComponent<Text>();
        this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();

    }
}
