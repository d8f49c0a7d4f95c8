/*
 * One list entry naming a clue, an achievement, a trait or a character given by id, with a point
 * value and a tooltip description. Each Fresh overload first resets through _Init, which hides the
 * frame, drops the three data references and sets the point text from RecoveryConfig. It then
 * stores its source and the owning ScrollRect. SetSelected shows the frame and opens
 * UIDetailedTipPanel with the description picked by _GetDes. Drag and scroll events on the button
 * are passed to the ScrollRect. Awake rebinds the public UI fields by child path.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using MOD;

public class UIDescriptionElement : MonoBehaviour
{
    public Button Button_Click;
    public Text Text_Name;
    public Animator Anim_Num;
    public Text Text_SpacePoint;
    public Image Image_Frame;

    /// <summary>
    /// After a Fresh call at most one of these is set, since _Init clears all three first.
    /// </summary>
    AchievementData _achievementData;
    GetClueRecord _clueRecord;
    TraitData _traitData;

    ScrollRect _scrollRect;
    /// <summary>
    /// _Init does not reset this, so an id from an earlier Fresh(int) stays; _GetDes checks it only
    /// after the three data references.
    /// </summary>
    public int GreatOldOnesId;

    UnityAction<int> _action;

    void _SetScrollRect(ScrollRect scrollRect)
    {
        _scrollRect = scrollRect;
    }

    void _Init(bool activeNum = false, int num = 0)
    {
        ActiveFrame(false);
        _achievementData = null;
        _clueRecord = null;
        _traitData = null;

        ActivePoint(activeNum);
        Text_SpacePoint.text = num.ToString();
    }

    public void Fresh(GetClueRecord clue, ScrollRect scrollRect, bool acitveNum = false)
    {
        // Clues show AchievementCluePoint, achievements and characters HighlightPoint, and traits
        // TraitPoint.
        _Init(acitveNum, BattleConfig.Instance.RecoveryConfig.AchievementCluePoint);

        _clueRecord = clue;
        GameHelper.SetLocalization(Text_Name, clue.ClueKeyData);

        _SetScrollRect(scrollRect);
    }

    public void Fresh(AchievementData achievement, ScrollRect scrollRect, bool acitveNum = false)
    {
        _Init(acitveNum, BattleConfig.Instance.RecoveryConfig.HighlightPoint);

        _achievementData = achievement;
        GameHelper.SetLocalization(Text_Name, achievement.Name);

        _SetScrollRect(scrollRect);
    }

    public void Fresh(int Id, ScrollRect scrollRect, bool acitveNum = false)
    {
        _Init(acitveNum, BattleConfig.Instance.RecoveryConfig.HighlightPoint);
        GreatOldOnesId = Id;
        // The character's CharacterName fills the format key used for the displayed name.
        var type = ResManager.Instance.CharaFactory.Find(GreatOldOnesId);
        GameHelper.SetLocalization(Text_Name, "击杀{0}", type.CharacterName);

        _SetScrollRect(scrollRect);
    }

    public void Fresh(TraitData trait, ScrollRect scrollRect, bool acitveNum = false)
    {
        _Init(acitveNum, BattleConfig.Instance.RecoveryConfig.TraitPoint);

        _traitData = trait;
        GameHelper.SetLocalization(Text_Name, trait.Localization_Name);

        _SetScrollRect(scrollRect);
    }

    public async Task PlayAnim(UnityAction<int> action)
    {
        // 进度条动画
        ActivePoint(true);
        // Waits until summed Time.deltaTime reaches 0.9 seconds, one end-of-frame await per step,
        // then keeps the action and calls it with 1.
        float loadTime = 0f;
        while (loadTime < 0.9f)
        {
            loadTime += Time.deltaTime;
            await new WaitForEndOfFrame();
        }

        // 跳变动画
        _action = action;
        if (_action != null)
            _action(1);
    }
    public void ActivePoint(bool active)
    {
        Anim_Num.enabled = active;
    }

    LocalizationKeyData _GetDes()
    {
        // Priority is achievement, clue, trait, then a nonzero character id; an empty
        // LocalizationKeyData is returned when none applies or a trait has no description.
        if (_achievementData != null)
        {
            return _achievementData.Des;
        }
        if (_clueRecord != null)
        {
            return _clueRecord.DesKeyData;
        }
        if (_traitData != null)
        {
            if (_traitData.Localization_Des == null)
            {
                return new LocalizationKeyData();
            }
            return _traitData.Localization_Des;
        }
        if (GreatOldOnesId != 0)
        {
            var model = ResManager.Instance.CharaFactory.Find(GreatOldOnesId);
            // Character descriptions are built at call time from the global format and the
            // character's name, wrapped in LocalizationGlobalKeyData.
            var content = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("击杀{0}", ""), model.CharacterName.GetValue());
            return new LocalizationGlobalKeyData { InputText = content };
        }
        return new LocalizationKeyData();
    }

    public void SetSelected(bool selected)
    {
        ActiveFrame(selected);
        _ActiveDes(selected);
    }

    public void OnPointEnter()
    {
        // Pointer enter and exit both close the tip; only SetSelected(true) opens it.
        _ActiveDes(false);
    }

    public void OnPointExit()
    {
        _ActiveDes(false);
    }

    void _ActiveDes(bool active)
    {
        if (!active)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            return;
        }
        // Tip anchored 30 units right and 10 up from this element; it opens only when the
        // description text is non-empty.
        Vector3 pos = new Vector3(this.transform.position.x + 30, this.transform.position.y + 10, this.transform.position.z);

        LocalizationKeyData des = _GetDes();
        if (!string.IsNullOrEmpty(des.InputText))
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(des, pos, null, ETipAlignmentType.Center);
        }
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        // _scrollRect is set only by a Fresh call, so these forwards need one to have run first.
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    public void Awake()
    {
        // Looks up each field by child name, replacing any inspector value; Text_SpacePoint sits
        // under Anim_Num.
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
        Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<Text>();
        Anim_Num = this.gameObject.transform.Find("Anim_Num").GetComponent<Animator>();
        Text_SpacePoint = this.gameObject.transform.Find("Anim_Num/Text_SpacePoint").GetComponent<Text>();
        Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<Image>();
    }
}
