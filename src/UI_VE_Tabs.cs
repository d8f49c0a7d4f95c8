/*
 * A tab strip whose tabs each show one group of drawn elements. Fresh creates one pooled, inactive
 * child per group and hands the tabs to the UIWidgets Tabs control, taking the default tab from a
 * name stored per parent type. Selecting a tab clears the previously shown child and fills the
 * selected one. It also stores the tab name for that parent type, so a later Fresh for the same
 * type opens that tab again, and points the child elements' container parent back to this object.
 * Clear recycles the children and this element.
 */
using System;
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;

/// <summary>
/// 一对多的选项卡窗口
/// 本质上是记录的当前选项卡，然后做的记录和打开，但是
/// </summary>
public class UI_VE_Tabs : MonoBehaviour, I_VEComponent, I_VEContainer
{
	List<UI_VE_Tabs_Child> _tabChilds = new List<UI_VE_Tabs_Child>();

	public Tabs Tab;

	public UI_VE_Tabs_Child CurShowChild;

	public List<TabGroupSplitData> DrawDatas;

	//临时记录，当输入框切换容器是，记录容器
	int _curSelectIndex = 0;

	//虚拟父物体
	I_VEContainer _parentContainer;

	//附加值，由于创建数据是从父物体数据中获取的，但是父物体数据只在创建时候有，需要缓存下存储路径
	System.Type _parentType;

	#region 容器

	/// <summary>
	/// 清理
	/// </summary>
	public void Clear()
	{
		//清理
		for (int i = 0; i < _tabChilds.Count; i++)
		{
			_tabChilds[i].Clear();
		}
		_tabChilds.Clear();

		Tab.OnTabSelect.RemoveAllListeners();
		Tab.DefaultTabName = string.Empty;
		Tab.TabObjects = new Tab[0];
		
		//容器
		_parentContainer = null;

		_curSelectIndex = 0;
		CurShowChild = null;
		_parentType = null;
		PrefabSingleton<UIVisualElementPool>.Instance.Pool_Tabs.Recycle(this.transform);
	}

	public Transform GetEleTrs()
	{
		return this.transform;
	}


	/// <param name="splitDatas"></param>
	/// <param name="parentType">父物体类型，用于保存之前选择的类型</param>
	public void Fresh(List<TabGroupSplitData> splitDatas, Transform parentTrs, Type parentType)
	{
		DrawDatas = splitDatas;
		//创建选项卡，没写成本类UI控制，因为可能会有UIWidgets的调用
		//表格，每个选项卡对应一个表格，需要创建这么多表格
		List<Tab> tabs = new List<Tab>();
		for (int i = 0; i < splitDatas.Count; i++)
		{
			var data = splitDatas[i];
			Tab tmpTab = new Tab();
			tmpTab.Name = data.TabName;
			// Children are created under this element's parent, not under this element, and each
			// starts inactive.
			var child = PrefabSingleton<UIVisualElementPool>.Instance.DrawTabChild(this.transform.parent);
			tmpTab.TabObject = child.gameObject;
			child.gameObject.SetActive(false);
			_tabChilds.Add(child);

			tabs.Add(tmpTab);
		}

		Tab.OnTabSelect.RemoveAllListeners();
		Tab.OnTabSelect.AddListener(OnClickTab);

		//选项卡选择
		_parentType = parentType;
		var tarDefaultTab = _GetChildDefaultTabe(parentTrs);
		Tab.DefaultTabName = tarDefaultTab;

		Tab.TabObjects = tabs.ToArray();
	}

	public void OnClickTab(int touchIndex)
	{
		_curSelectIndex = touchIndex;
		TabGroupSplitData tarGroupData = DrawDatas[touchIndex];
		// Index i of DrawDatas and of _tabChilds describe the same tab, because Fresh fills both
		// in the same order.
		UI_VE_Tabs_Child tarChild = _tabChilds[touchIndex];


		//记录前一个，方便回收
		if (CurShowChild != null)
		{
			//清理
			CurShowChild.ClearChild();
		}

		CurShowChild = tarChild;

		UIVEContainerHeleper.SetTabSelectName(_parentType, tarGroupData.TabName);
		tarChild.Fresh(tarGroupData);

		//每次都必须刷新下内部元素的父物体，因为父物体类型可能会变化
		_UpdateChildTabParent();
	}

	public string GetEleName()
	{
		string result = string.Empty;
		// Returns the name of the last selected tab, or an empty string when there is no data or
		// the index is out of range.
		if (DrawDatas != null && _curSelectIndex < DrawDatas.Count)
		{
			result = DrawDatas[_curSelectIndex].TabName;
		}
		return result;
	}

	public I_VEContainer GetParentContainer()
	{
		return this._parentContainer;
	}

	public void SetParentContainer(I_VEContainer parent)
	{
		_parentContainer = parent;
		// Child elements are pointed back to this container when the parent changes, as well as on
		// each tab selection.
		_UpdateChildTabParent();
	}
	#endregion


	#region 选项卡

	#region 数据

	#endregion

	#region 响应

	#region Private

	string _GetChildDefaultTabe(Transform parentTrs)
	{
		string defaultTabName = string.Empty;

		if (_parentType != null)
		{
			defaultTabName = UIVEContainerHeleper.GetTabSelectName( _parentType);
		}

		return defaultTabName;
	}

	//每次都必须刷新下内部元素的父物体，因为父物体类型可能会变化
	void _UpdateChildTabParent()
	{
		for (int i = 0; i < _tabChilds.Count; i++)
		{
			UIVEContainerHeleper.SetEleContainerParent(_tabChilds[i].EleTrsList, this);
		}
	}

	#endregion

	#endregion

	#endregion

}
