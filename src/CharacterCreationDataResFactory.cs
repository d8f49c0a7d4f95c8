using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选角数据
/// </summary>
public class CharacterCreationDataResFactory : BaseFactory<CharacterCreationData>
{
    private List<CharacterCreationData> _characterCreationDatas { get { return this.All; } }
    /// <summary>
    /// Each read first merges workshop models into the list, so the cost includes a full scan.
    /// </summary>
    public List<CharacterCreationData> CharacterCreationDatas 
    { 
        get 
        {
            FindWorkShopRole();
            return _characterCreationDatas; 
        } 
    }

    public CharacterCreationData Find(int id)
    {
        return this.GetConfig(id);
    }

    //通过资源查找模型对应的Data
    public void FindWorkShopRole()
    {
        if (!Singleton<ResManager>.HasInstance)
            return;

        if (Singleton<ResManager>.Instance.PeripheralFactory == null || Singleton<ResManager>.Instance.PeripheralFactory.Data == null || Singleton<ResManager>.Instance.PeripheralFactory.Data.Models == null)
            return;

        List<MOD.ChooseModelData> peripheralRoleResDataList = Singleton<ResManager>.Instance.PeripheralFactory.Data.Models;
        for (int i = 0; i < peripheralRoleResDataList.Count; i++)
        {
            MOD.ChooseModelData temp = peripheralRoleResDataList[i];
            if (temp != null)
            {
                bool isLoadedUGC = false;
                for (int j = 0; j < _characterCreationDatas.Count; j++)
                {
                    CharacterCreationData temp1 = _characterCreationDatas[j];
                    // A built-in entry with the same name is never touched; only entries flagged
                    // FormUGC are updated.
                    if (temp1.Name == temp.Res && temp1.FormUGC)
                    {
                        temp1.HeadIcon = temp.HeadIcon;
                        if (temp1.HeadIconReferenece == null)
                            temp1.HeadIconReferenece = new TextureResourceReference();

                        if (temp.HeadIconReferenece != null)
                        {
                            temp1.HeadIconReferenece.Key = temp.HeadIconReferenece.Key;
                            temp1.HeadIconReferenece.ReferenceType = temp.HeadIconReferenece.ReferenceType;
                        }

                        if (temp1.RoleModelReference == null)
                            temp1.RoleModelReference = new PrefabResoureReference();

                        if (temp.RoleModelReference != null)
                        {
                            temp1.RoleModelReference.Key = temp.RoleModelReference.Key;
                            temp1.RoleModelReference.ReferenceType = temp.RoleModelReference.ReferenceType;
                        }

                        isLoadedUGC = true;
                        break;
                    }
                }

                //如果不存在则创建
                if (!isLoadedUGC)
                {
                    // Unmatched models become new UGC entries added to the built-in list.
                    CharacterCreationData temp2 = new CharacterCreationData();
                    temp2.FormUGC = true;
                    temp2.Name = temp.Res;

                    temp2.HeadIcon = temp.HeadIcon;
                    temp2.HeadIconReferenece = new TextureResourceReference();
                    if (temp.HeadIconReferenece != null)
                    {
                        temp2.HeadIconReferenece.Key = temp.HeadIconReferenece.Key;
                        temp2.HeadIconReferenece.ReferenceType = temp.HeadIconReferenece.ReferenceType;
                    }

                    temp2.RoleModelReference = new PrefabResoureReference();
                    if (temp.RoleModelReference != null)
                    {
                        temp2.RoleModelReference.Key = temp.RoleModelReference.Key;
                        temp2.RoleModelReference.ReferenceType = temp.RoleModelReference.ReferenceType;
                    }

                    this.BuildIn.Add(temp2);
                }
            }
        }

        // Clears the cached data so the next All read includes the new entries.
        this.ClearCachData();
    }
}
