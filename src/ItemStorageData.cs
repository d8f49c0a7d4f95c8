/*
 * Holds a storage box's configured item ids, tokens and scene nodes to hide, and tracks what is
 * taken out in a node's save record. GetAllStorageItem creates the saved item list for a key on
 * first use. TakeOutItem, RemoveItemStorageData and PutItemToStorage then change that saved list.
 * Taken item and token ids are appended to a dynamic-data string under a key built from TakeOutId
 * and the base key, which GetAllGold and GetTakeOutItems read back. On each take-out, node indexes
 * from three mappings are hidden, and the list mappings pick their index from the current stored
 * item count.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;


/// <summary>
/// 道具存储箱数据（全局,回档数据不重置）
/// </summary>
[LabelText("存储箱数据")]
public class ItemStorageData:MOD_ES3Data
{
	/// <summary>
	/// 被取走的道具id
	/// </summary>
	public const string TakeOutId = "TakeOutId";

	/// <summary>
	/// 获取存储箱道具的数据
	/// </summary>
	public List<MOD_Dynamic_Item> GetAllStorageItem(NodeSaveRecordData data,string baseKey)
	{
		// Only the first call for a key builds the list from the configured Items ids and saves
		// it. Later calls return that saved list, so changes made through it stay in the record.
		var storageData = GetStorageData(baseKey, data.StorageData);
		if (storageData == null)
		{
			List<MOD_Dynamic_Item> result = new List<MOD_Dynamic_Item>();
			for (int i = 0;i < Items.Count;i++)
			{
				result.Add(Singleton<ResManager>.Instance.ItemFactory.GetData(Items[i]));
			}
			if(data.StorageData==null) data.StorageData=new List<ItemStorageSaveData>();
			ItemStorageSaveData saveData = new ItemStorageSaveData();
			saveData.SaveNodeKey = baseKey;
			saveData.StorageItems = result;
			data.StorageData.Add(saveData);
			return result;
		}
		else
		{
			return storageData.StorageItems;
		}
	}
	
	
	/// <summary>
	/// 获取箱子里面的全部token数据
	/// </summary>
	public List<TokenData> GetAllGold(BaseSaveRecordData data,string baseKey)
	{
		//添加默认的
		List<TokenData> results = new List<TokenData>();
		if (Golds == null ||data==null) return results;
		string lastKey = _GetSaveStorgeKey(baseKey);
		results.AddRange(Golds);
		
		//获取存储过的数据删除已经存储的token
		if (data.DynamicDataMap.TryGetValue(lastKey,out string goldStr))
		{
			// Starts from the configured Golds and drops one matching entry for each recorded
			// taken-out id. For example, Golds ids 5, 5, 7 with ids 5 and 7 recorded leave a
			// single 5.
			var takeOutList = GameHelper.ToList(goldStr);
			for (int i = 0; i < takeOutList.Count; i++)
			{
				var element = results.Find(o => o.GetTokenId() == takeOutList[i]);
				if (element != null)
				{
					results.Remove(element);
				}
			}
		}
		return results;
	}

	public void TakeOutItem(MOD_Entity_BaseUnit element, MOD_Dynamic_Item tarItem, string baseKey)
	{
		var nodeData = element.Node.CurrentRecordData;
		string lastKey = _GetSaveStorgeKey(baseKey);
		int id=tarItem.Id;
		if (Item2NodeIndexMaps!=null && Item2NodeIndexMaps.ContainsKey(id))
		{
			element.Node.ActiveSceneItemNode(Item2NodeIndexMaps[id], false);
		}

		// The list index is the stored item count minus one, read before the item is removed
		// below. With three items left and a list of 10, 11, 12, node 12 is hidden, then 11 on the
		// next take-out.
		if (Item2NodeIndexsMaps!=null && Item2NodeIndexsMaps.ContainsKey(id))
		{
			List<int> list = Item2NodeIndexsMaps[id];
			var storage = GetStorageDataId(baseKey, nodeData.StorageData);
			if (storage.Count > 0 && storage.Count - 1 < list.Count)
			{
				element.Node.ActiveSceneItemNode(list[storage.Count - 1], false);
			}
		}

		if (ItemHideDatas != null && ItemHideDatas.Count > 0)
		{
			var indexData = ItemHideDatas.Find(o => o.GetHideBindId()==id);
			if (indexData != null)
			{
				List<int> list = indexData.NodeIndexs;
				var storage = GetStorageDataId(baseKey, nodeData.StorageData);
				if (storage.Count > 0 && storage.Count - 1 < list.Count)
				{
					element.Node.ActiveSceneItemNode(list[storage.Count - 1], false);
				}
			}
		}
		// Ids are joined with a pipe, so the record keeps every id taken under this key,
		// duplicates included.
		if (nodeData.DynamicDataMap.ContainsKey(lastKey))
		{
			nodeData.DynamicDataMap[lastKey] += "|" + id;
		}
		else
		{
			nodeData.DynamicDataMap.Add(lastKey,id.ToString());
		}
		// Removes the first StorageItems entry equal to tarItem from this key's saved list.
		// Nothing happens if the key has no entry.
		RemoveItemStorageData(baseKey, nodeData.StorageData, tarItem);
	}


	/// <summary>
	/// Does the same node hiding and id recording as TakeOutItem but leaves the saved item list
	/// untouched, so the list index still comes from the stored item count.
	/// </summary>
	public void TakeOutToken(MOD_Entity_BaseUnit element, int id, string baseKey)
	{
		var nodeData = element.Node.CurrentRecordData;
		string lastKey = _GetSaveStorgeKey(baseKey);
		if (Item2NodeIndexMaps!=null && Item2NodeIndexMaps.ContainsKey(id))
		{
			element.Node.ActiveSceneItemNode(Item2NodeIndexMaps[id], false);
		}

		if (Item2NodeIndexsMaps!=null && Item2NodeIndexsMaps.ContainsKey(id))
		{
			List<int> list = Item2NodeIndexsMaps[id];
			var storage = GetStorageDataId(baseKey, nodeData.StorageData);
			if (storage.Count > 0 && storage.Count - 1 < list.Count)
			{
				element.Node.ActiveSceneItemNode(list[storage.Count - 1], false);
			}
		}
		if (ItemHideDatas != null && ItemHideDatas.Count > 0)
		{
			var indexData = ItemHideDatas.Find(o => o.GetHideBindId()==id);
			if (indexData != null)
			{
				List<int> list = indexData.NodeIndexs;
				var storage = GetStorageDataId(baseKey, nodeData.StorageData);
				if (storage.Count > 0 && storage.Count - 1 < list.Count)
				{
					element.Node.ActiveSceneItemNode(list[storage.Count - 1], false);
				}
			}
		}
		if (nodeData.DynamicDataMap.ContainsKey(lastKey))
		{
			nodeData.DynamicDataMap[lastKey] += "|" + id;
		}
		else
		{
			nodeData.DynamicDataMap.Add(lastKey,id.ToString());
		}
	}

	public List<int> GetTakeOutItems(BaseSaveRecordData data, string baseKey)
	{
		// When no id was recorded, the out value is null and that null is passed to
		// GameHelper.ToList.
		data.DynamicDataMap.TryGetValue(_GetSaveStorgeKey(baseKey), out string saveTakeOutStr);
		return GameHelper.ToList(saveTakeOutStr);
	}


	//格式化
	private string _GetSaveStorgeKey(string baseKey)
	{
		// For example, baseKey "A" gives "TakeOutIdA", while null or empty gives plain
		// "TakeOutId", so every unkeyed box in a record shares one key.
		string lastKey = "";
		if (!string.IsNullOrEmpty(baseKey))
		{
			lastKey = TakeOutId + baseKey;
		}
		else
		{
			lastKey = TakeOutId;
		}
		return lastKey;
	}

	private ItemStorageSaveData GetStorageData(string baseKey, List<ItemStorageSaveData> datas)
	{
		// A null or empty baseKey matches an entry saved with a null or empty key.
		if (datas == null || datas.Count == 0)
		{
			return null;
		}

		ItemStorageSaveData result = null;
		for (int i = 0; i < datas.Count; i++)
		{
			// Returns the first match, so a later entry with the same key is never found.
			if (datas[i].SaveNodeKey == baseKey ||
			    (string.IsNullOrEmpty(baseKey) && string.IsNullOrEmpty(datas[i].SaveNodeKey)))
			{
				result = datas[i];
				break;
			}
		}

		return result;
	}

	private void RemoveItemStorageData(string baseKey,
		List<ItemStorageSaveData> datas,MOD_Dynamic_Item tarItem)
	{
		var data = GetStorageData(baseKey, datas);
		if (data != null&&data.StorageItems!=null)
		{
			data.StorageItems.Remove(tarItem);
		}
	}
	
	private List<int> GetStorageDataId(string baseKey,
		List<ItemStorageSaveData> datas)
	{
		// Null entries in the saved list are skipped, so they do not count toward the index used
		// when hiding nodes.
		List<int> results=new List<int>();
		if (datas == null)
		{
			return results;
		}
		var data = GetStorageData(baseKey, datas);
		if (data != null&&data.StorageItems!=null)
		{
			for (int i = 0; i < data.StorageItems.Count; i++)
			{
				var itemData = data.StorageItems[i];
				if (itemData != null)
				{
					results.Add(itemData.Id);
				}
			}
		}
		return results;
	}

	public void PutItemToStorage(string baseKey,
		List<ItemStorageSaveData> datas, MOD_Dynamic_Item tarItem)
	{
		// Does nothing until GetAllStorageItem has created this key's entry.
		var data = GetStorageData(baseKey, datas);
		if (data != null&&data.StorageItems!=null)
		{
			data.StorageItems.Add(tarItem);
		}
	}
	
	[LabelText("道具")]
	[ValueDropdown("@MODHelper.EditorConfigItemList")]
	public List<int> Items = new List<int>();

	[LabelText("资源")] public List<TokenData> Golds = new List<TokenData>();

	[ShowIf("ShowItem2NodeIndexMaps",true)]
	[LabelText("道具关闭节点")] 
	public Dictionary<int, int> Item2NodeIndexMaps = new Dictionary<int, int>();
	public bool ShowItem2NodeIndexMaps()
	{
		if (MonoSingleton<CreatorProjectManager>.HasInstance)
		{
			return false;
		}
		return false;
	}
	[ShowIf("ShowItem2NodeIndexsMaps",true)]
	[LabelText("道具关闭节点列表")] 
	public Dictionary<int, List<int>> Item2NodeIndexsMaps = new Dictionary<int, List<int>>();
	public bool ShowItem2NodeIndexsMaps()
	{
		if (MonoSingleton<CreatorProjectManager>.HasInstance)
		{
			return false;
		}
		return false;
	}
	[LabelText("道具关闭节点列表")] 
	public List<ItemHideIndexData> ItemHideDatas = new List<ItemHideIndexData>();
	/// <summary>
	/// 配置获取时生效的行为
	/// </summary>
	[LabelText("获取时触发效果列表")]
	public List<GamePlayEvent.BaseOption> ConfigGetCallBack = new List<GamePlayEvent.BaseOption>();
	[ES3NonSerializable]
	private List<GamePlayEvent.IOptionFunction> _cachGetCallback = new List<GamePlayEvent.IOptionFunction>();
	/// <summary>
	/// Each read refills the unsaved cache from ConfigGetCallBack. Each write replaces
	/// ConfigGetCallBack with the result of merging value into it.
	/// </summary>
	[ObsoleteRead]
	public List<GamePlayEvent.IOptionFunction> GetCallback
	{
		get
		{
			GameHelper.BaseOptionToList(ref _cachGetCallback, ConfigGetCallBack);
			return _cachGetCallback;
		}
		set
		{
			ConfigGetCallBack = GameHelper.BaseOptionAddList(ConfigGetCallBack, value);
		}
	}
}
