/*
 * Edits array-typed properties in the runtime inspector by replacing the whole array on every
 * change, since an array cannot grow or shrink in place. Resize builds a new array of the
 * property's type and copies elements across. Adding and deleting both read the current array,
 * build one that is one element longer or shorter, and push it back through BeginEdit, SetValue
 * and EndEdit, then call Reload to redraw the rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using TMPro;
using UnityEngine;

public class CustomArrayEditor: CustomListEditor
{
    protected override IList CreateInstance()
    {
        // PropertyType is the array type itself, so its single constructor argument is the length;
        // this yields an empty array.
        return (Array)Activator.CreateInstance(PropertyType, new object[] { 0 });
    }

    protected override IList Resize(IList list, int size)
    {
        Array dstArray = (Array)Activator.CreateInstance(PropertyType, new object[] { size });

        Array srcArray = (Array)list;
        if (srcArray != null)
        {
            if (srcArray.Length > 0)
            {
                // When growing, slots past the old end repeat the last source element, so resizing
                // [a, b] to 4 gives [a, b, b, b]. When shrinking, the tail is dropped. A null or
                // empty source leaves every slot at the element type's default.
                for (int i = 0; i < dstArray.Length; ++i)
                {
                    dstArray.SetValue(srcArray.GetValue(Math.Min(i, srcArray.Length - 1)), i);
                }
            }
        }

        return dstArray;
    }

    public override void OnClickAddEleToList()
    {

        if (m_ChildTypeDatas == null)
        {
            m_ChildTypeDatas = new List<TypeReflectData>();
        }
        else
        {
            m_ChildTypeDatas.Clear();
        }
        //判断当前成员类型是不是列表
        object parent = this.GetValue(-1);

        Type currType = parent.GetType();
        bool is_array = currType.IsArray;
        if (!is_array)
        {
            return;
        }
        Array arr =parent as Array;
        IList list = arr;
        int length = arr.Length;
        Type elementType = currType.GetElementType();

        //数组类型不进行多类型数据生成
        var allTypes = Mod_TypeReflectionManager.GetAllChildTypes(elementType, true);

        // Element types with more than one subtype are refused with an error, and the array is
        // left unchanged.
        if (allTypes.Count > 1)
        {
            Debug.LogError("暂不支持数组类型数据进行多类型生成");
        }
        else
        {
            //隐藏多类型创建的Panel
            this.DropdownCtrl.gameObject.SetActive(false);

            //重置添加子列表的数据
            m_ChildTypeDatas.Clear();
            Type curr_child_type = elementType;

            // Resize copies the last element into the new slot, and the next steps overwrite that
            // slot with the element type's default value.
            IList new_list = this.Resize(list, length+1);

            object value = Mod_TypeReflectionManager.GetTarTypeDefauleValue(curr_child_type);

            Array arr_value =  new_list as Array;
            arr_value.SetValue(value, arr_value.Length-1);

            // The new array is assigned as one value inside an edit bracket, and Reload(true)
            // rebuilds the element rows to match the new length.
            this.BeginEdit();
            this.SetValue(new_list);
            this.EndEdit();
            this.Reload(true);
        }
        Debug.Log("当前类型： "+parent.GetType().ToString()+ "  子类型: "+ elementType.ToString());
    }
    public override void OnClickDel(int index)
    {
        object parent = this.GetValue(-1);
        bool is_array = parent.GetType().IsArray;
        if (!is_array)
        {
            return;
        }
        Array arr = parent as Array;
        int js = arr.Length;
        if (js <= 0)
        {
            return;
        }
        // The remaining elements keep their order, so deleting index 1 from [a, b, c] gives [a,
        // c].
        Array new_arr = (Array)Activator.CreateInstance(PropertyType, new object[] { js-1 });
        int newIndex = 0;
        
        for (int i = 0;i< arr.Length; i++)
        {
            if (i == index)
            {
                continue;
            }
            else
            {
                new_arr.SetValue(arr.GetValue(i),newIndex);
                newIndex++;
            }
        }
        this.BeginEdit();
        this.SetValue(new_arr);
        this.EndEdit();
        this.Reload(true);
    }
}
