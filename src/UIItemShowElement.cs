using UnityEngine;

/// <summary>
/// 道具UI元素（展示功能）
/// </summary>
public class UIItemShowElement : UIItemElement
{

}
