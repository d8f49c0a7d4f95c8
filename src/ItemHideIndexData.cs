/*
 * Maps one bind id to the scene node indexes to hide. The bind id is the item id, or the token
 * type's integer value when the item id is zero.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class ItemHideIndexData:MOD_ES3Data
{
	[LabelText("道具ID")]
	[ValueDropdown("@MODHelper.EditorConfigItemList")]
	public int ItemId;
	
	[LabelText("Token类型")]
	[ShowIf("ShowTokenType",true)]
	public ETokenType TokenType;

	public bool ShowTokenType()
	{
		if (ItemId == 0)
		{
			return true;
		}
		return false;
	}

	public int GetHideBindId()
	{
		if (ItemId != 0)
		{
			return ItemId;
		}
		return (int)TokenType;
	}
	[LabelText("关闭提示下标")]
	public List<int> NodeIndexs = new List<int>();
}
