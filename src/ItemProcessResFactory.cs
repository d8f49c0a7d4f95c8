using MOD;
using System.Collections.Generic;

/// <summary>
/// The item process (crafting) recipes.
/// </summary>
public class ItemProcessResFactory : BaseFactory<ItemProcessData>
{
    public List<ItemProcessData> ProcessDatas => All;

    /// <summary>
    /// Whether any recipe consumes the item, i.e. it can serve as a raw material.
    /// </summary>
    public bool CheckItemRawMaterial(int itemId)
    {
        var datas = ProcessDatas;
        for (int i = 0; i < datas.Count; i++)
        {
            var schemes = datas[i].ItemProcessSchemes;
            if (schemes == null)
            {
                continue;
            }
            for (int j = 0; j < schemes.Count; j++)
            {
                var costs = schemes[j].ItemCosta;
                if (costs != null && costs.Exists(o => o != null && o.ItemId == itemId))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
