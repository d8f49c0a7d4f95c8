/*
 * Holds character-selection entries and merges workshop models into them. Every read of
 * CharacterCreationDatas first runs FindWorkShopRole, which walks the model list of ResManager's
 * PeripheralFactory, updates matching workshop entries, appends new ones to BuildIn and then calls
 * ClearCachData. The list is read back through All afterwards, so the getter returns the entries
 * as they stand after that sync.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选角数据
/// </summary>
public class CharacterCreationDataResFactory : BaseFactory<CharacterCreationData>
{
    private List<CharacterCreationData> _characterCreationDatas { get { return this.All; } }
    public List<CharacterCreationData> CharacterCreationDatas 
    { 
        get 
        {
            // Syncing on every read keeps icon and model references in line with the peripheral
            // models, at the cost of a full nested scan per access.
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
        // Without a ResManager, or with any link in the PeripheralFactory.Data.Models chain null,
        // the method returns before ClearCachData is reached.
        if (!Singleton<ResManager>.HasInstance)
            return;

        if (Singleton<ResManager>.Instance.PeripheralFactory == null || Singleton<ResManager>.Instance.PeripheralFactory.Data == null || Singleton<ResManager>.Instance.PeripheralFactory.Data.Models == null)
            return;

        List<MOD.ChooseModelData> peripheralRoleResDataList = Singleton<ResManager>.Instance.PeripheralFactory.Data.Models;
        for (int i = 0; i < peripheralRoleResDataList.Count; i++)
        {
            MOD.ChooseModelData model = peripheralRoleResDataList[i];
            if (model != null)
            {
                bool isLoadedUGC = false;
                for (int j = 0; j < _characterCreationDatas.Count; j++)
                {
                    CharacterCreationData existingData = _characterCreationDatas[j];
                    // Only entries flagged FormUGC are matched, so a built-in entry whose Name
                    // equals model.Res is left alone and a separate workshop entry is added beside
                    // it.
                    if (existingData.Name == model.Res && existingData.FormUGC)
                    {
                        existingData.HeadIcon = model.HeadIcon;
                        // Reference holders are created when missing, but their Key and
                        // ReferenceType are overwritten only when the model has its own reference;
                        // otherwise the earlier values stay.
                        if (existingData.HeadIconReferenece == null)
                            existingData.HeadIconReferenece = new TextureResourceReference();

                        if (model.HeadIconReferenece != null)
                        {
                            existingData.HeadIconReferenece.Key = model.HeadIconReferenece.Key;
                            existingData.HeadIconReferenece.ReferenceType = model.HeadIconReferenece.ReferenceType;
                        }

                        if (existingData.RoleModelReference == null)
                            existingData.RoleModelReference = new PrefabResoureReference();

                        if (model.RoleModelReference != null)
                        {
                            existingData.RoleModelReference.Key = model.RoleModelReference.Key;
                            existingData.RoleModelReference.ReferenceType = model.RoleModelReference.ReferenceType;
                        }

                        isLoadedUGC = true;
                        break;
                    }
                }

                //如果不存在则创建
                if (!isLoadedUGC)
                {
                    // New entries always get non-null reference holders, which are filled only
                    // when the model supplies a reference.
                    CharacterCreationData newData = new CharacterCreationData();
                    newData.FormUGC = true;
                    newData.Name = model.Res;

                    newData.HeadIcon = model.HeadIcon;
                    newData.HeadIconReferenece = new TextureResourceReference();
                    if (model.HeadIconReferenece != null)
                    {
                        newData.HeadIconReferenece.Key = model.HeadIconReferenece.Key;
                        newData.HeadIconReferenece.ReferenceType = model.HeadIconReferenece.ReferenceType;
                    }

                    newData.RoleModelReference = new PrefabResoureReference();
                    if (model.RoleModelReference != null)
                    {
                        newData.RoleModelReference.Key = model.RoleModelReference.Key;
                        newData.RoleModelReference.ReferenceType = model.RoleModelReference.ReferenceType;
                    }

                    this.BuildIn.Add(newData);
                }
            }
        }

        // Runs once after the loop, whether or not any entry was added.
        this.ClearCachData();
    }
}
