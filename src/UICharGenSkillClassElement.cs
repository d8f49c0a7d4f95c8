/*
 * Builds one titled group of skill rows for a single skill type. Fresh recycles the previous rows
 * to the pool and allocates one UICharGenSkillElement per data item. It wraps the select callback
 * so that choosing a row also marks it as the only selected input row in this group.
 */
using MOD;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GamePlayEvent;

public class UICharGenSkillClassElement : MonoBehaviour
{
    public EIdBelongsTo SkillType;
    public FastPrefabPool Pool_Skill;
    public Text Text_Title;
    public Transform Trans_Content;
    public List<UICharGenSkillElement> SkillElements = new List<UICharGenSkillElement>();

    public void Fresh(EIdBelongsTo type, List<CharGenSkillData> skillDatas, Func<EExploreSkill,int, int> valueChange, UnityEngine.Events.UnityAction<EExploreSkill,int> initCallBack, UnityEngine.Events.UnityAction<UICharGenSkillElement> selectCallBack, UnityEngine.Events.UnityAction<UICharGenSkillElement> afterChange)
    {
        SkillType = type;
        var key = GameHelper.GetSkillTypeName(SkillType);
        // The type's name string serves as both the localization key and its fallback text.
        Text_Title.SetLocalization(new LocalizationGlobalKeyData() { TarKey = key, InputText = key});
        // Old rows go back to the pool before allocating, so a refresh reuses instances.
        SkillElements.ForEach(o => { Pool_Skill.Recycle(o.transform); });
        SkillElements.Clear();
        for (int i = 0; i < skillDatas.Count; i++)
        {
            CharGenSkillData data = skillDatas[i];
            UICharGenSkillElement element =  Pool_Skill.Alloc<UICharGenSkillElement>();
            // The caller's select callback runs first, then ActiveElementInput.
            element.Fresh(data, valueChange, initCallBack, (o) => { selectCallBack?.Invoke(o); ActiveElementInput(o); },afterChange);
            SkillElements.Add(element);

        }
    }

    /// <summary>
    /// Only the given row is selected: with three rows and the second passed, the rows get false,
    /// true and false; null deselects all. Each row needs an InputResponseData component.
    /// </summary>
    public void ActiveElementInput(UICharGenSkillElement element)
    {
        for (int i = 0; i < SkillElements.Count; i++)
        {
            UICharGenSkillElement e = SkillElements[i];
            e.GetComponent<InputResponseData>().SetSelect(e == element);
        }
    }

    /// <summary>
    /// Children are found by fixed paths; a missing child makes GetComponent throw.
    /// </summary>
    public void Awake()
    {
        Pool_Skill = transform.Find("Pool_Skill").GetComponent<FastPrefabPool>();
        Text_Title = transform.Find("Title/Text_Title").GetComponent<Text>();
        Trans_Content = transform.Find("Trans_Content").GetComponent<Transform>();
    }
}
