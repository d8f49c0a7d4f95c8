/*
 * Shows one clue category as a row holding a column of clue entries. FreshView stores the row
 * data, sets the category name and allocates one pooled UIClueVerticalElement for each entry. Each
 * entry is filled and awaited in turn, and all of them receive this row's scroll view. Reset sends
 * the entries back to the pool and clears Data.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIClueHorizontalElementData
{
    public bool IsActive;
    public MOD.RuleModuleClueClassify ClueClassify;
    public List<UIClueVerticalElementData> VerticalViewData = new List<UIClueVerticalElementData>();
}

public class UIClueHorizontalElement : MonoBehaviour
{
    public FastPrefabPool Pool_VerticalPool;
    public Animator Anim_Content;
    public Text Text_ClassifyName;
    public Transform Trans_ElementScrollView;
    public Transform Trans_Content;

    public UIClueHorizontalElementData Data = new UIClueHorizontalElementData();


    /// <summary>
    /// Holds the entries created by the last FreshView. FreshView clears this list without
    /// recycling, so Reset must run first for the previous entries to return to the pool.
    /// </summary>
    public List<UIClueVerticalElement> _cacheVerticalElementList = new List<UIClueVerticalElement>();

    public void Reset()
    {
        Data = null;
        foreach (var verticalElement in _cacheVerticalElementList)
        {
            Pool_VerticalPool.Recycle(verticalElement.transform);
            verticalElement.Reset();
        }
    }

    /// <summary>
    /// Null data returns right after the list is cleared, which leaves Data unchanged.
    /// </summary>
    public async Task FreshView(UIClueHorizontalElementData data)
    {
        _cacheVerticalElementList.Clear();

        if (data == null)
        {
            return;
        }

        Data = data;

        Text_ClassifyName.text = Data.ClueClassify.Name.GetValue();

        // Entries are awaited one after another, so they are filled and added in the same order as
        // VerticalViewData.
        for (int i = 0; i < Data.VerticalViewData.Count; i++)
        {
            var element = Pool_VerticalPool.Alloc<UIClueVerticalElement>();
            element.RegisterEvent();
            await element.FreshView(Data.VerticalViewData[i], Trans_ElementScrollView.GetComponent<ScrollRect>());
            _cacheVerticalElementList.Add(element);
        }
    }

    public void Awake()
    {
        Pool_VerticalPool = transform.Find("Pool_VerticalPool").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Text_ClassifyName = transform.Find("Anim_Content/Text_ClassifyName").GetComponent<Text>();
        Trans_ElementScrollView = transform.Find("Anim_Content/Trans_ElementScrollView").GetComponent<Transform>();
        Trans_Content = transform.Find("Anim_Content/Trans_ElementScrollView/Viewport/Trans_Content").GetComponent<Transform>();
    }
}
