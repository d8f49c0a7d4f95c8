/*
 * Shows a short popup for a buff, or attribute change, being gained or lost. SetElement or
 * SetAttrElement first calls Reset to hide the popup, then fills in the sign, name and icon.
 * PlayAnim then plays the "Add" or "Remove" animator state according to IsAdd. It waits for the
 * clip's length scaled by the playback speed, then clears IsAnimPlaying and invokes the finish
 * callback.
 */
using MOD;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Threading.Tasks;

public class HUDBuffShowElement : MonoBehaviour
{
    /// <summary>
    /// Animator playback speed; the waits divide the clip length by it, so a 1 s clip at 0.5 waits
    /// 2 s.
    /// </summary>
    [SerializeField] private float _animSpeed = 0.5f;

    public bool IsAdd;
    public bool IsAnimPlaying;
    public UnityAction<HUDBuffShowElement> AnimFinishCallback;
    public Animator Anim_Root;
    public Text Text_BuffChangeType;
    public Transform Trans_BuffIcon;
    public Image Image_BuffIcon;
    public Text Text_BuffName;

    /// <summary>
    /// 初始化显示Buff
    /// </summary>
    public void Reset()
    {
        if (Anim_Root != null)
        {
            Anim_Root.speed = _animSpeed;
            Anim_Root.Play("Hide", 0, 0f);
        }
        IsAnimPlaying = false;
        // Dropping the callback keeps an earlier caller from being notified about new content.
        AnimFinishCallback = null;
    }

    /// <summary>
    /// 设置Buff动画栏显示
    /// </summary>
    /// <param name="buffId">Buff Id</param>
    /// <param name="isAdd">是否是添加Buff</param>
    public async void SetElement(int buffId, bool isAdd, UnityAction<HUDBuffShowElement> finishCallback)
    {
        Reset();

        // An unknown id returns after Reset, leaving the old texts and icon in place and no
        // callback set.
        var buff = Singleton<ResManager>.Instance.BuffFactory.GetConfig(buffId);
        if (buff == null)
        {
            return;
        }
        if (isAdd)
        {
            Text_BuffChangeType.text = "+";
        }
        else
        {
            Text_BuffChangeType.text = "-";
        }
        // Read by PlayAnim to choose between the add and remove animations.
        IsAdd = isAdd;
        Text_BuffName.text = buff.Name.GetValue();
        Sprite loadSpr = null;

        await ResourceLibraryHelper.GetResLoad(buff.IconPathReference, o => loadSpr = o);
        Image_BuffIcon.sprite = loadSpr;
        // The callback is stored only after the icon has loaded, so an animation that finishes
        // earlier notifies nobody.
        AnimFinishCallback = finishCallback;
    }

    /// <summary>
    /// 设置属性动画栏显示
    /// </summary>
    /// <param name="extraAttr">额外属性</param>
    /// <param name="isAdd">是否变强</param>
    public async void SetAttrElement(ERoleExtraAttribute extraAttr, bool isAdd, int changeValue, UnityAction<HUDBuffShowElement> finishCallback)
    {
        Reset();

        if (isAdd)
        {
            Text_BuffChangeType.text = "+";
        }
        else
        {
            Text_BuffChangeType.text = "-";
        }
        IsAdd = isAdd;
        // The sign comes from isAdd, not from changeValue; for example, changeValue -5 with isAdd
        // false shows "-" and "5 " followed by the localized attribute name.
        Text_BuffName.text = Mathf.Abs(changeValue).ToString() + " " + BattleHelper.GetLocalization(extraAttr).GetValue();
        GlobalRoleAttrData attrShow = BattleHelper.GetExtraAttrIcon(extraAttr);
        Sprite loadExtraSpr = null;

        await ResourceLibraryHelper.GetResLoad(attrShow.IconPathReference, o => loadExtraSpr = o);
        Image_BuffIcon.sprite = loadExtraSpr;
        AnimFinishCallback = finishCallback;
    }

    /// <summary>
    /// 播放buff提示动画
    /// </summary>
    public void PlayAnim()
    {
        if (IsAdd)
        {
            PlayAddAnim();
        }
        else
        {
            PlayRemoveAnim();
        }
    }

    /// <summary>
    /// 播放buff提示添加动画
    /// </summary>
    public async Task PlayAddAnim()
    {
        IsAnimPlaying = true;
        if (Anim_Root != null)
        {
            Anim_Root.speed = _animSpeed;
            Anim_Root.Play("Add", 0, 0f);
            // Updating by zero applies the Play call at once, so the state info below reports the
            // length of the new clip rather than the previous one.
            Anim_Root.Update(0f);
        }
        AnimatorStateInfo state = Anim_Root.GetCurrentAnimatorStateInfo(0);
        // Real-time wait equal to the clip's duration at the current speed.
        await new WaitForSeconds(state.length / _animSpeed);

        IsAnimPlaying = false;
        AnimFinishCallback?.Invoke(this);
    }

    /// <summary>
    /// 播放buff提示移除动画
    /// </summary>
    public async Task PlayRemoveAnim()
    {
        IsAnimPlaying = true;
        if (Anim_Root != null)
        {
            Anim_Root.speed = _animSpeed;
            Anim_Root.Play("Remove", 0, 0f);
            Anim_Root.Update(0f);
        }
        AnimatorStateInfo state = Anim_Root.GetCurrentAnimatorStateInfo(0);
        // Same timing rule as the add animation.
        await new WaitForSeconds(state.length / _animSpeed);

        IsAnimPlaying = false;
        AnimFinishCallback?.Invoke(this);
    }

    public void Awake()
    {
        // Paths are relative to this object, so the children must sit under Anim_Root with exactly
        // these names.
        Anim_Root = gameObject.transform.Find("Anim_Root").GetComponent<Animator>();
		Text_BuffChangeType = gameObject.transform.Find("Anim_Root/Text_BuffChangeType").GetComponent<Text>();
		Trans_BuffIcon = gameObject.transform.Find("Anim_Root/Trans_BuffIcon").GetComponent<Transform>();
		Image_BuffIcon = gameObject.transform.Find("Anim_Root/Trans_BuffIcon/Image_BuffIcon").GetComponent<Image>();
		Text_BuffName = gameObject.transform.Find("Anim_Root/Text_BuffName").GetComponent<Text>();
    }
}
