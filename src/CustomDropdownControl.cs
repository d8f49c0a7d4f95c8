/*
 * Watches a TextMesh Pro dropdown every frame and, when it opens, wires up the filter input field
 * and the Battlehub virtualizing tree view found among its children, so that the list shows
 * strings supplied by TarBindFunc. Typing in the filter restarts a 0.3-second delay coroutine,
 * after which the tree's items become a case-insensitive substring match. Clicking an item passes
 * its string to SelectFunc and hides the dropdown at the end of the frame. Handlers are attached
 * in OnOpened and detached in OnClosed, so each opening pairs with one closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battlehub.UIControls;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// This script is attached to the VTV Dropdown template
/// </summary>
public class CustomDropdownControl : MonoBehaviour
{
    [SerializeField]
    private TMP_Dropdown m_dropDown;
    [SerializeField]
    public TextMeshProUGUI Label;
    private TMP_InputField m_filter;
    private VirtualizingTreeView m_treeView;
    public delegate List<string> BindDataEvent();
    public BindDataEvent TarBindFunc;
    public UnityAction<string> SelectFunc;
    public List<string> BindSringList;

    /// <summary>
    /// The filter text survives between openings: OnOpened writes it back into the newly found
    /// input field and filters with it straight away.
    /// </summary>
    private string m_filterText;
    private bool m_isOpened;

    /// <summary>
    /// Holds the pending delayed filter so that a newer keystroke can stop it before starting its
    /// own.
    /// </summary>
    private IEnumerator m_coApplyFilter;
  
    void Start()
    {
        
    }

    void Update()
    {
        // The dropdown counts as open when its transform has exactly four children. Comparing
        // against m_isOpened makes OnOpened and OnClosed run once per change rather than on every
        // frame.
        var isOpened = m_dropDown.transform.childCount == 4;
        if (m_isOpened != isOpened)
        {
            m_isOpened = isOpened;
            if(m_isOpened)
            {
                OnOpened();
            }
            else
            {
                OnClosed();
            }
        }
    }

    private void OnOpened()
    {
        m_filter = GetComponentInChildren<TMP_InputField>();
        if(m_filter != null)
        {
            m_filter.onValueChanged.AddListener(OnFilterValueChanged);
            m_filter.text = m_filterText;
            m_filter.Select();
        }
        m_treeView = GetComponentInChildren<VirtualizingTreeView>();
        m_treeView.CanDrag = false;
        m_treeView.CanReparent = false;
        m_treeView.CanReorder = false;
        m_treeView.CanSelectAll = false;
        m_treeView.CanMultiSelect = false;

        m_treeView.ItemDataBinding += OnItemDataBinding;
        m_treeView.ItemClick += OnItemClick;

        // The strings are fetched again on each opening. Without a provider, the previous
        // BindSringList is reused.
        if (TarBindFunc != null)
        {
            BindSringList = TarBindFunc();
        }
        // The filter is applied immediately rather than after the delay, so the list is filled as
        // soon as the dropdown appears.
        InstantApply(m_filterText);

    }

    private void OnClosed()
    {
        if(m_filter != null)
        {
            m_filter.onValueChanged.RemoveListener(OnFilterValueChanged);
        }
        if(m_treeView != null)
        {
            m_treeView.ItemDataBinding -= OnItemDataBinding;
            m_treeView.ItemClick -= OnItemClick;
        }
    }

    private void OnItemDataBinding(object sender, VirtualizingTreeViewItemDataBindingArgs e)
    {
        e.ItemPresenter.GetComponentInChildren<TextMeshProUGUI>(true).text = e.Item.ToString();
    }

    private void OnItemClick(object sender, ItemArgs e)
    {
        // Hiding is deferred to CoHide, which waits for the end of the frame and hides only if the
        // tree still has a selected item.
        StartCoroutine(CoHide());

        Debug.Log("选中内容: " + m_treeView.SelectedItem.ToString());
        if (SelectFunc != null)
        {
            SelectFunc(m_treeView.SelectedItem.ToString());
        }
    }

    private IEnumerator CoHide()
    {
        yield return new WaitForEndOfFrame();
        if (m_treeView.SelectedItem != null)
        {
            Hide();
        }
    }

    private void Hide()
    {
        m_dropDown.Hide();
    }

    private void OnFilterValueChanged(string text)
    {
        m_filterText = text;
        ApplyFilter(text);
    }
    private void ApplyFilter(string text)
    {
        if (m_coApplyFilter != null)
        {
            StopCoroutine(m_coApplyFilter);
        }
        StartCoroutine(m_coApplyFilter = CoApplyFilter(text));
    }

    private IEnumerator CoApplyFilter(string filter)
    {
        // If "a" and then "ab" are typed within 0.3 s, the first coroutine is stopped and only
        // "ab" is applied.
        yield return new WaitForSeconds(0.3f);
        InstantApply(filter);
    }

    private void InstantApply(string filter)
    {
        // When the tree view is missing, the list is empty, or its first entry is empty, the tree
        // keeps whatever items it already had.
        if (m_treeView != null && BindSringList.Count > 0 && !String.IsNullOrEmpty(BindSringList[0]))
        {
            if (string.IsNullOrEmpty(filter))
            {
                m_treeView.Items = BindSringList;
            }
            else
            {
                // Both sides are lowercased, so the filter "Ab" matches both "cab" and "ABC".
                m_treeView.Items = BindSringList.Where(item => item.ToLower().Contains(filter.ToLower()));
            }
        }
    }
}
