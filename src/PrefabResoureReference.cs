/*
 * Prefab reference for the editor. ReferenceType and Key select a prefab, and the "加载资源" button
 * loads it into ResGameObject for preview. Assigning a GameObject to that preview field runs
 * ReverseAssignment, which finds a reference type that resolves the object's name and stores that
 * type and name.
 */
using System.Reflection;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class PrefabResoureReference : BaseResourceReference
{
    [LabelText("预制体类型")] public EPrefabReferenceType ReferenceType;

    
    [OnValueChanged("ReverseAssignment")]
    [ES3NonSerializable]
    [LabelText("预览")]
    public GameObject ResGameObject ;

    public override int GetReferenceType()
    {
        return (int) ReferenceType;
    }

    public override EResourceType GetResourceType()
    {
        return EResourceType.Prefab;
    }
    
    [Button("加载资源")]
    public async void LoadGameObject()
    {
        // Nothing is loaded without a key or while the type is 0.
        if (string.IsNullOrEmpty(Key) || (int) ReferenceType == 0)
        {
            return;
        }

        // The cache is cleared first so the preview shows the current asset.
        ClearCache();
        await GetRes((o) => { ResGameObject = o as GameObject; }
        );
    }

    public override async void ReverseAssignment()
    {
        if (ResGameObject == null)
        {
            return;
        }
        var referenceTypeArray =
            typeof(EPrefabReferenceType)
                .GetFields(BindingFlags.Public | BindingFlags.Static);

        GameObject selectObj = null;
        // The first returned enum field is skipped. Each later value is tried with the object's
        // name as key, and the first that yields a GameObject wins.
        for (int i = 1; i < referenceTypeArray.Length; i++)
        {
            var fieldInfo = referenceTypeArray[i];
            int type = (int) fieldInfo.GetValue(null);
            await GetRes((o) => { selectObj = o as GameObject; }, type, ResGameObject.name,true);
            if (selectObj != null)
            {
                ReferenceType = (EPrefabReferenceType) type;
                Key = ResGameObject.name;
                break;
            }
        }
    }
}
