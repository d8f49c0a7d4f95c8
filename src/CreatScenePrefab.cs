/*
 * Inspector component holding a module name and a scene count; changing the name through the
 * inspector resets the count to zero.
 */
using Battlehub.RTCommon;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Input = UnityEngine.Input;


public class CreatScenePrefab : MonoBehaviour
{
    [LabelText("场景数量")]
    public int NameIndex;

    [Button("创建预制体")]
    public void CreatScenePrefabToFile()
    {

    }

    public void OnNameTitleChange()
    {
        NameIndex = 0;
    }


    [OnValueChanged("OnNameTitleChange")]
    [LabelText("模组名称")]
    public string NameTitle = string.Empty;
}
