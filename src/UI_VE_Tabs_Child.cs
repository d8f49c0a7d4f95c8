/*
 * Holds the elements drawn for one tab group. Fresh has the pool draw the group's elements under
 * this transform and keeps them in EleTrsList. ClearChild clears and releases each element and
 * empties the list, and Clear does that and then recycles this object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一对多的选项卡的子物体
/// </summary>
public class UI_VE_Tabs_Child : MonoBehaviour, I_VEComponent
{
	/// <summary>
	/// 抽象本层控件集合
	/// </summary>
	public List<I_VEComponent> EleTrsList = new List<I_VEComponent>();

	#region 容器刷新

	public void ClearChild()
	{
		for (int i = 0; i < EleTrsList.Count; i++)
		{
			EleTrsList[i].Clear();
			PrefabSingleton<UIVisualElementPool>.Instance.ClearTarEle(EleTrsList[i]);
		}
		EleTrsList.Clear();
	}

	/// <summary>
	/// 清理
	/// </summary>
	public void Clear()
	{
		ClearChild();
		PrefabSingleton<UIVisualElementPool>.Instance.Pool_Tabs_Child.Recycle(this.transform);
	}

	/// <summary>
	/// 刷新子选项卡
	/// </summary>
	/// <param name="splitData"></param>
	public void Fresh(TabGroupSplitData splitData)
	{
		EleTrsList = PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI( splitData.DrawDatas, this.transform, (o =>
		{
			EleTrsList.Add(o);
		}));
	}

	public Transform GetEleTrs()
	{
		return this.transform;
	}


	#endregion

}
