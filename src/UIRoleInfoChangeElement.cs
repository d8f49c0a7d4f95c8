/*
 * Drives one animated row in a queue of role changes for attributes, extra attributes, skills and
 * buffs. Init fetches the Animator, replays the Show clip and clears state. A Set method then
 * stores the completion callback and writes the name at once, and after an asynchronous icon load
 * it sets the icon, arrows and values. StartElementShow plays Show and Hide at a speed scaled to
 * the queue length, then hands the row back through CallBack.
 */
using MOD;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UIRoleInfoChangeElement : MonoBehaviour
{
    private Animator _anim;
    public UnityAction<UIRoleInfoChangeElement> CallBack;
    /// <summary>
    /// Set by StartElementShow and cleared only by Init, so a row plays once per Init.
    /// </summary>
    public bool IsPlayingAnim;
    [HideInInspector] public Image Image_Icon;
    [HideInInspector] public Image Image_GreyIcon;
    [HideInInspector] public Text Text_Layer;
    [HideInInspector] public Image Image_Up;
    [HideInInspector] public Image Image_Down;
    [HideInInspector] public Text Text_ChangeName;
    [HideInInspector] public Transform Trans_ChangeDetailRoot;
    [HideInInspector] public Text Text_BeforeValue;
    [HideInInspector] public Text Text_AfterValue;

    /// <summary>
    /// Must run before StartElementShow, which uses _anim. The layer text and grey icon are hidden
    /// here because only the buff setter turns them on.
    /// </summary>
    public void Init()
    {
        _anim = GetComponent<Animator>();
        if (_anim != null)
        {
            _anim.Play("Show", 0, 0f);
        }

        IsPlayingAnim = false;
        CallBack = null;

        Text_Layer.gameObject.SetActive(false);
        Image_GreyIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// The name and callback are set before the await; the icon, arrows and value texts are written
    /// only after the icon load finishes.
    /// </summary>
    public async void SetAttrChangeInfo(RoleAttrChange changeData, UnityAction<UIRoleInfoChangeElement> callback)
    {
        if (changeData == null) return;
        CallBack = callback;
        Text_ChangeName.text = BattleHelper.GetLocalizationKeyData(changeData.AttrType, false).GetValue();

        var attrData = BattleHelper.GetAttrIcon(changeData.AttrType);
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, (o) =>
        {
            loadSpr = o;
        });
        Image_Icon.sprite = loadSpr;

        _SetDiffArrowState(changeData.UpVaule, changeData.NextVaule);
        _SetValueChangeInfo(changeData.UpVaule, changeData.NextVaule);
    }

    /// <summary>
    /// Same flow as SetAttrChangeInfo, using the extra-attribute name and icon.
    /// </summary>
    public async void SetExtraAttrChangeInfo(RoleExtraChange changeData, UnityAction<UIRoleInfoChangeElement> callback)
    {
        if (changeData == null) return;
        CallBack = callback;
        Text_ChangeName.text = BattleHelper.GetLocalization(changeData.ExtraType).GetValue();
        
        var attrData = BattleHelper.GetExtraAttrIcon(changeData.ExtraType);
        Sprite loadExtraSpr = null;
        await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, (o) =>
        {
            loadExtraSpr = o;
        });
        Image_Icon.sprite = loadExtraSpr;

        _SetDiffArrowState(changeData.UpVaule, changeData.NextVaule);
        _SetValueChangeInfo(changeData.UpVaule, changeData.NextVaule);
    }

    /// <summary>
    /// Same flow as SetAttrChangeInfo, using the skill name and icon.
    /// </summary>
    public async void SetSkillChangeInfo(SkillChange changeData, UnityAction<UIRoleInfoChangeElement> callback)
    {
        if (changeData == null) return;
        CallBack = callback;
        Text_ChangeName.text = BattleHelper.GetLocalizationKeyData(changeData.SkillType).GetValue();
        
        var skillData = BattleHelper.GetIcon(changeData.SkillType);
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(skillData.IconPathReference, (o) =>
        {
            loadSpr = o;
        });
        Image_Icon.sprite = loadSpr;

        _SetDiffArrowState(changeData.UpVaule, changeData.NextVaule);
        _SetValueChangeInfo(changeData.UpVaule, changeData.NextVaule);
    }

    /// <summary>
    /// The layer count shows as a magnitude, so -3 and 3 both display 3, and 0 hides the text. An
    /// added buff puts the icon in Image_Icon with the grey copy hidden, while a removed one shows
    /// it in Image_GreyIcon. Buff rows never show arrows or values.
    /// </summary>
    public async void SetBuffChangeInfo(BuffTableData config, bool isAdd, UnityAction<UIRoleInfoChangeElement> callback,
        int layerChangeCount)
    {
        if (config == null) return;
        CallBack = callback;

        Text_ChangeName.text = config.Name.GetValue();

        if (layerChangeCount != 0)
        {
            Text_Layer.gameObject.SetActive(true);
            Text_Layer.text = Mathf.Abs(layerChangeCount).ToString();
        }
        else
        {
            Text_Layer.gameObject.SetActive(false);
        }
        
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(config.IconPathReference, (o) =>
        {
            loadSpr = o;
        });
        if (isAdd)
        {
            Image_GreyIcon.gameObject.SetActive(false);
            Image_Icon.sprite = loadSpr;
        }
        else
        {
            Image_GreyIcon.gameObject.SetActive(true);
            Image_GreyIcon.sprite = loadSpr;
        }

        Trans_ChangeDetailRoot.gameObject.SetActive(false);
        Image_Up.gameObject.SetActive(false);
        Image_Down.gameObject.SetActive(false);
    }

    /// <summary>
    /// Up shows when the value rises and down when it falls. For 5 to 8, diff is -3, so up shows;
    /// equal values show neither.
    /// </summary>
    private void _SetDiffArrowState(int beforeValue, int afterValue)
    {
        int diff = beforeValue - afterValue;
        Image_Up.gameObject.SetActive(diff < 0);
        Image_Down.gameObject.SetActive(diff > 0);
    }

    /// <summary>
    /// Writes both numbers, then rebuilds the layout at once so the row is sized to the new text
    /// before it is drawn.
    /// </summary>
    private async Task _SetValueChangeInfo(int beforeValue, int afterValue)
    {
        Trans_ChangeDetailRoot.gameObject.SetActive(true);
        Text_BeforeValue.text = beforeValue.ToString();
        Text_AfterValue.text = afterValue.ToString();
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_ChangeDetailRoot.GetComponent<RectTransform>());
        await new WaitForEndOfFrame();
    }

    /// <summary>
    /// Each row takes targetPlaySpeed seconds, where 1.83 is the sum of the 1.5 s show wait and the
    /// 0.33 s hide wait at speed 1. With maxQueueCount 1 the time is min(3, 1.83) = 1.83 at speed
    /// 1. With 4 it is 0.75, so the Animator runs at 2.44 and the waits are about 0.615 s and 0.135
    /// s. From 30 rows up the time is at most 0.1, so the clips are skipped and CallBack runs at
    /// once.
    /// </summary>
    public async Task StartElementShow(int maxQueueCount)
    {
        if (IsPlayingAnim) return;
        IsPlayingAnim = true;
        float targetDuration = 3f;
        float targetPlaySpeed = Mathf.Min(targetDuration / maxQueueCount,1.83f);
        _anim.speed = 1.83f / targetPlaySpeed;
        if(targetPlaySpeed > 0.1f && _anim != null)
        {
            _anim.Play("Show", 0, 0f);
            await new WaitForSeconds(1.5f / 1.83f * targetPlaySpeed);
            _anim.Play("Hide", 0, 0f);
            await new WaitForSeconds(0.33f / 1.83f * targetPlaySpeed);
        }
        CallBack?.Invoke(this);
    }

    /// <summary>
    /// Children are found by fixed names directly under this object, with the two value texts under
    /// Trans_ChangeDetailRoot.
    /// </summary>
    public void Awake()
    {
        this.Image_Icon = this.gameObject.transform.Find("Image_Icon").GetComponent<Image>();
        this.Image_GreyIcon = this.gameObject.transform.Find("Image_GreyIcon").GetComponent<Image>();
        this.Text_Layer = this.gameObject.transform.Find("Text_Layer").GetComponent<Text>();
        this.Image_Up = this.gameObject.transform.Find("Image_Up").GetComponent<Image>();
        this.Image_Down = this.gameObject.transform.Find("Image_Down").GetComponent<Image>();
        this.Text_ChangeName = this.gameObject.transform.Find("Text_ChangeName").GetComponent<Text>();
        this.Trans_ChangeDetailRoot = this.gameObject.transform.Find("Trans_ChangeDetailRoot").GetComponent<Transform>();
        this.Text_BeforeValue =
            this.gameObject.transform.Find("Trans_ChangeDetailRoot/Text_BeforeValue").GetComponent<Text>();
        this.Text_AfterValue =
            this.gameObject.transform.Find("Trans_ChangeDetailRoot/Text_AfterValue").GetComponent<Text>();
    }
}
