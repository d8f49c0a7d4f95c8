/*
 * A labelled dropdown that lets the user pick one object from a list and reports the pick through
 * a callback. The items come either from a method invoked by reflection on a parent object, which
 * the toggle button can run again to pick up changes, or from a fixed list given by the caller.
 * The shown strings are the items' ToString values, optionally led by a "None" entry that shifts
 * every index by one. ClearUIData drops listeners and references at the start of each Fresh and
 * before the element goes back to its pool.
 */
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_VE_ComboboxInputField : MonoBehaviour, I_VEComponent
{
	public ListViewString Combobox;
	public ComboboxString BoxString;
	public AutocompleteString Autocomplete;

	//数据
	bool _addEmpty;
	/// <summary>
	/// The last value picked or given to Fresh. Its ToString is used to restore the selection when
	/// the list is rebuilt.
	/// </summary>
	object _curValue;
	object _parentValue;
	List<object> _dataVaules;
	System.Collections.IList _dataList;
	UnityAction<int, object> _onBoxSelectFunc;

	//刷新用
	System.Reflection.MethodInfo _bindFunc;

	/// <summary>
	/// 刷新数据
	/// 	添加空选项
	/// 	其他内容
	/// </summary>
	public void Fresh(string showName, object thisValue, UnityAction<int, object> onSelectAction,
		System.Reflection.MethodInfo bingFunc, object parnetObj, bool addEmpty = true)
	{
		ClearUIData();
		BoxString.ParentCanvas = Text_Name.canvas.transform as RectTransform;
		_bindFunc = bingFunc;

		// The bound method is invoked with no arguments. If it yields null or something that isn't
		// an IList, Fresh stops here, leaving the control cleared and its label unchanged.
		object targetList = _bindFunc.Invoke(parnetObj, null);
		if (targetList == null)
		{ return; }
		var targetIList = targetList as System.Collections.IList;
		if (targetIList == null)
		{ return; }

		// The list is copied rather than kept by reference, so that RefershBindDataList can
		// compare this snapshot with the method's later result and see whether the list changed.
		_dataList = new System.Collections.ArrayList(targetIList);
		_addEmpty = addEmpty;
		Text_Name.text = showName;
		_curValue = thisValue;
		_parentValue = parnetObj;
		_onBoxSelectFunc = onSelectAction;

		List<string> datas = new List<string>();
		if (_addEmpty)
		{
			datas.Add("None");
		}
		foreach (var one in targetIList)
		{
			datas.Add(one.ToString());
		}

		//处理数据类型
		BoxString.ListView.OnSelect.RemoveAllListeners();
		var valueData = new ObservableList<string>(datas);
		Combobox.DataSource = valueData;
		// Example: with "None" added and items A and B, the strings are None, A, B. A current
		// value whose text is B selects index 2, and an unmatched value selects index 0.
		int tarIndex = _GetTarSelectIndex(thisValue.ToString(), datas);
		Combobox.SelectedIndex = tarIndex;

		//绑定列表响应
		BoxString.ListView.OnSelect.AddListener(OnClickSelectCombobox);
		BoxString.ToggleButton.onClick.AddListener(OnClickToggleBtn);

		Combobox.UpdateItems();
	}

	public void Fresh(string showName, object thisValue, UnityAction<int, object> onSelectAction,
			List<object> dataValue, bool addEmpty = true)
	{
		ClearUIData();

		BoxString.ParentCanvas = Text_Name.canvas.transform as RectTransform;
		_dataVaules = dataValue;
		_dataList = _dataVaules;
		_addEmpty = addEmpty;
		Text_Name.text = showName;
		_curValue = thisValue;
		_onBoxSelectFunc = onSelectAction;

		List<string> datas = new List<string>();
		if (_addEmpty)
		{
			datas.Add("None");
		}
		for (int i = 0; i < _dataVaules.Count; i++)
		{
			datas.Add(_dataVaules[i].ToString());
		}

		//处理数据类型
		BoxString.ListView.OnSelect.RemoveAllListeners();
		var valueData = new ObservableList<string>(datas);
		Combobox.DataSource = valueData;
		Autocomplete.DataSource = valueData.ListReference();
		int tarIndex = _GetTarSelectIndex(thisValue.ToString(), datas);
		Combobox.SelectedIndex = tarIndex;

		//绑定列表响应
		BoxString.ListView.OnSelect.AddListener(OnClickSelectCombobox);
		Combobox.UpdateItems();
	}

	/// <summary>
	/// 点击选择列表选项
	/// </summary>
	public void OnClickSelectCombobox(int id, ListViewItem item)
	{
		// Picking "None" (index 0 when it is present) returns without changing the stored value or
		// calling back.
		int curSelect = Combobox.SelectedIndex;

		//获取引用
		if (_addEmpty && curSelect == 0)
		{ return; }

		object newValue = null;

		// When "None" leads the list, the object index is the shown index minus one, e.g. index 2
		// picks _dataList[1].
		if (_addEmpty)
		{
			newValue = _dataList[curSelect - 1];
		} else
		{
			newValue = _dataList[curSelect];
		}
		_curValue = newValue;
		_onBoxSelectFunc(curSelect, newValue);
	}

	public void OnClickToggleBtn()
	{
		// Only the reflection-bound form of Fresh sets _bindFunc, so with a fixed list the toggle
		// does nothing.
		if (_bindFunc == null)
		{ return; }
		RefershBindDataList();
	}

	public void ReplaceEle(Transform replaceTrs)
	{
		// Puts replaceTrs into this element's slot, with the same parent, sibling position and
		// local position, then recycles this element into its pool.
		replaceTrs.SetParent(transform.parent);
		replaceTrs.SetSiblingIndex(transform.GetSiblingIndex());
		replaceTrs.transform.localPosition = transform.localPosition;
		this.Clear();
	}

	//刷新数据
	public void RefershBindDataList()
	{
		object targetList = _bindFunc.Invoke(_parentValue, null);
		if (targetList == null)
		{ return; }
		var targetIList = targetList as System.Collections.IList;
		if (targetIList == null)
		{ return; }

		// Rebuilding happens only when the count differs or an element at the same position is a
		// different object by reference equality.
		if (!_CheckCanUpdate(_dataList, targetIList))
		{ return; }

		//更新数据结构
		_dataList = new System.Collections.ArrayList(targetIList);
		List<string> datas = new List<string>();
		if (_addEmpty)
		{
			datas.Add("None");
		}
		foreach (var one in targetIList)
		{
			datas.Add(one.ToString());
		}

		//处理数据类型
		var valueData = new ObservableList<string>(datas);
		Combobox.DataSource = valueData;
		int tarIndex = _GetTarSelectIndex(_curValue.ToString(), datas);
		Combobox.SelectedIndex = tarIndex;

		Combobox.UpdateItems();

		BoxString.ToggleList();
	}

	bool _CheckCanUpdate(System.Collections.IList dataList, System.Collections.IList tarList)
	{
		if (dataList.Count != tarList.Count)
		{ return true; }
		for (int i = 0; i < dataList.Count; i++)
		{
			if (dataList[i] != tarList[i])
			{ return true; }
		}
		return false;
	}

	public void OnClickDelBtn()
	{

	}

	#region Private

	int _GetTarSelectIndex(string thisValue, List<string> datas)
	{
		// Returns the first index whose string equals the value, or 0 when none does.
		int newSelect = 0;
		for (int i = 0; i < datas.Count; i++)
		{
			if (datas[i] == thisValue)
			{
				newSelect = i;
				break;
			}
		}
		return newSelect;
	}

	#endregion

	/// <summary>
	/// Removes listeners and nulls the bound method, callback and data lists, so a reused element
	/// doesn't call into a previous owner's callback.
	/// </summary>
	public void ClearUIData()
	{
		Combobox.Clear();
		Autocomplete.DataSource.Clear();
		BoxString.ListView.OnSelect.RemoveAllListeners();
		BoxString.ToggleButton.onClick.RemoveListener(OnClickToggleBtn);

		//其他
		_bindFunc = null;
		_onBoxSelectFunc = null;
		_dataList = null;
		_dataVaules = null;
	}

	//回收
	public void Clear()
	{
		ClearUIData();
		//Singleton回收
		PrefabSingleton<UIVisualElementPool>.Instance.Pool_ComboboxInputField.Recycle(transform);



	}

	public Transform GetEleTrs()
	{
		return this.transform;
	}

	#region 初始化
	public void Awake()
	{
		this.Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<Text>();
	}

	public Text Text_Name;
	#endregion
}
