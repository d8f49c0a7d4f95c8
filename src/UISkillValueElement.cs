/*
 * One skill row: a name, a colored value and a strip of squares, where each square stands for 10
 * points. Fresh either draws a fixed value read-only or, given a nonzero floor, sets up an
 * editable row whose squares call AddSubSkillValue with their target value. AddSubSkillValue
 * clamps the request to the row's floor and cap and, outside cover mode, limits increases to the
 * panel's LastSkillPoint. It then writes the value into the skill unless covering, redraws the row
 * and reports the change back to UICreateCharacterPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISkillValueElement : MonoBehaviour
{
    /// <summary>
    /// Points per square; a value fills value/10 squares, rounded down.
    /// </summary>
    private const int ELEMENT_POINT = 10;
    /// <summary>
    /// Must hold at least as many squares as MaxValue/10 and as any drawn value/10, or indexing
    /// throws.
    /// </summary>
    public List<UISquareElement> Squares;
    public bool IsGoodAt;
    public RoleSkill Skill;
    public int MinValue;
    public int MaxValue;
    public int CurrentValue;
    public UISkillClassElement ClassElement;
    /// <summary>
    /// Image index of each square, captured after each editable redraw.
    /// </summary>
    public List<int> SquareList;
    public Text Text_SillName;
    public Text Text_Value;
    public LimitedButton LimitedButton_Click;
    public Image Image_Frame;
    
    private void Start()
    {
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() => {
            OnSelect();
        });
    }
    
    public int Fresh(RoleSkill skill, UISkillClassElement classElement, bool isGoodAt, LocalizationKeyData name, int baseValue = 0, int max = 0, bool isCover = false)
    {
        ActiveFrame(false);
        this.ClassElement = classElement;
        int exSp = 0;    // 额外技能点
        if (skill == null) return exSp;

        // Extra points are how far the current value exceeds the floor, e.g. 45 over 20 gives 25;
        // a value at or below the floor gives 0.
        if (skill.SkillValue.Value > baseValue)
        {
            exSp = skill.SkillValue.Value - baseValue;
        }
        
        IsGoodAt = isGoodAt;
        Skill = skill;
        GameHelper.SetLocalization(Text_SillName, name);
        // A floor of 0 takes the read-only path; any other floor makes the row editable.
        if (baseValue != 0)
        {
            RegisterButtonEven();
            this.MinValue = baseValue;
            this.CurrentValue = MinValue;
            // Outside cover mode the skill gets a new value set to the floor; in cover mode the
            // stored value is kept, though the row starts from the floor.
            if (!isCover)
            {
                Skill.SkillValue = new DiceVariableData();
                Skill.SkillValue.Assign(CurrentValue);
            }
            this.MaxValue = max;
            _FreshSquare(baseValue, 0);
            _FreshValue(baseValue);
        }
        else
        {
            _FreshSquare(skill.SkillValue.Value);
        }
        return exSp;
    }

    /// <summary>
    /// Read-only drawing: every square gets image 1, then the first value/10 get image 2, or 3 when
    /// good-at; e.g. 45 fills four.
    /// </summary>
    private void _FreshSquare(int value)
    {
        _FreshValue(value);
        Squares.ForEach(o=>{
            o.SetImage(1);
        });
        for (int i = 0; i < value/ELEMENT_POINT; ++i)
        {
            if (!IsGoodAt)
            {
                Squares[i].SetImage(2);
            }
            else
            {
                Squares[i].SetImage(3);
            }
        }
    }

    /// <summary>
    /// Editable drawing: image 0 everywhere, 1 up to the cap, 2 or 3 up to the floor and 4 for
    /// points added above it. With floor 20, 30 added and cap 60, squares 0-1 are floor, 2-4 added,
    /// 5 only in range and the rest 0.
    /// </summary>
    private void _FreshSquare(int baseValue, int addValue = 0)
    {
        Squares.ForEach(o=>{
            o.SetImage(0);
        });
        SquareList = new List<int>();
        for (int i = 0; i < MaxValue/ELEMENT_POINT; ++i)
        {
            Squares[i].SetImage(1);
        }
        for (int i = 0; i < baseValue/ELEMENT_POINT; ++i)
        {
            if (!IsGoodAt)
            {
                Squares[i].SetImage(2);
            }
            else
            {
                Squares[i].SetImage(3);
            }
        }
        if (addValue > 0)
        {
            for (int i = baseValue/ELEMENT_POINT; i < (baseValue + addValue)/ELEMENT_POINT; ++i)
            {
                Squares[i].SetImage(4);
            }
        }
        Squares.ForEach(o=> SquareList.Add(o.ImageSwitch_Sprite.CurIndex));
    }

    public bool AddSubSkillValue(int value, bool isCover = false)
    {
        // Points still free in the create panel; they limit increases outside cover mode.
        int lastSp = PrefabSingleton<UICreateCharacterPanel>.Instance.LastSkillPoint;
        // Example: floor 20, cap 60, current 20, 2 points free, request 50: the clamp keeps 50,
        // the delta of 30 drops to 2, so the value becomes 22.
        int curVal = Mathf.Clamp(value, MinValue, MaxValue);   // 处理后的当前技能数值
        int deltaVal = curVal - CurrentValue;   // 当前技能行为引起的技能点变化（可正可负）
        if (!isCover && deltaVal > lastSp)  // 添加操作，受可用技能点量制约
        {
            deltaVal = lastSp;
        }
        curVal = CurrentValue + deltaVal;   // 处理后的当前技能数值，如果超过则发生变化
        // 更新技能配置，覆盖不会发生Value变化
        if (Skill != null && !isCover)
        {
            Skill.SkillValue.Assign(curVal);
        }
        // Points above the floor, drawn as the added span.
        int startSquareIndex = curVal - MinValue; // 重绘基础格子周围的格子
        _FreshSquare(MinValue, startSquareIndex);
        
        _FreshValue(curVal);
        CurrentValue = curVal;
        // 覆盖操作的设置方法调用，不受配点控制
        if (!isCover)
        {
            // Only non-cover changes report their delta, which may be negative.
            PrefabSingleton<UICreateCharacterPanel>.Instance.ChangeSkillValue(deltaVal, this);
        }
        // False when nothing changed, e.g. already at the floor or cap or with no points free; the
        // caller picks the sound from this.
        return deltaVal != 0;
    }

    public void AddSubSkillValue(bool add)
    {
        int curSkillVal = 0;
        if (!add)   // 减少属性值
        {
            // Steps by 10 within 10..90; AddSubSkillValue then clamps again to the row's own floor
            // and cap.
            curSkillVal = Mathf.Clamp(CurrentValue - ELEMENT_POINT, ELEMENT_POINT, 90);
        }
        else
        {
            curSkillVal = Mathf.Clamp(CurrentValue + ELEMENT_POINT, ELEMENT_POINT, 90);
        }

        if (AddSubSkillValue(curSkillVal))
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        }
        else
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Fail);
        }
    }
    
    /// <summary>
    /// Wraps the number in a rich-text color tag, with one color for good-at skills and another for
    /// the rest.
    /// </summary>
    public void _FreshValue(int value)
    {
        if (!IsGoodAt)
        {
            Text_Value.text = "<color=#9A9785>" + value + "</color>";
        }
        else
        {
            Text_Value.text = "<color=#54A2C6>" + value + "</color>";
        }
    }

    public void RegisterButtonEven()
    {
        for (int i = 0; i < Squares.Count; i++)
        {
            // Square i requests (i + 1) * 10, so clicking the third square asks for 30.
            Squares[i].RegisterButtonEven(this, (i + 1) * ELEMENT_POINT);
        }
    }

    // 点击跳转详细介绍
    public void OnSelect()
    {
        PrefabSingleton<UICreateCharacterPanel>.Instance.SetCurrentSkill(this);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void OnPointEnter()
    {
        // Hovering a row hands it to the panel so the panel can move the row highlight.
        PrefabSingleton<UICreateCharacterPanel>.Instance.ActiveSkillElementSelect(this);
    }

    public void Awake()
    {
        // Child paths must match the prefab, or GetComponent throws on a null Find.
        this.Text_SillName = ((Component) this.gameObject.transform.Find("Name/Text_SillName")).GetComponent<Text>();
        this.Text_Value = ((Component) this.gameObject.transform.Find("Text_Value")).GetComponent<Text>();
        this.LimitedButton_Click = ((Component) this.gameObject.transform.Find("LimitedButton_Click")).GetComponent<LimitedButton>();
        this.Image_Frame = ((Component) this.gameObject.transform.Find("Image_Frame")).GetComponent<Image>();
    }

}
