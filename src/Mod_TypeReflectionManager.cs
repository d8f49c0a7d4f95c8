/*
 * Reflection helpers for a runtime property editor. GetDrawTypeField lists an object's displayable
 * public instance fields, GetTabGroups buckets them by TabGroup, and GetFieldEnmuType classifies
 * each field so the caller can pick an editor. The SetReflectTypeValue overloads and the
 * Get...ReflectValue extensions then write and read the fields through the stored FieldInfo and
 * ParentValue. Other helpers read Odin attributes at runtime (labels, dropdown sources, ShowIf
 * conditions, OnValueChanged actions). Their string targets are resolved either as an '@'
 * expression or as a public parameterless method or property of the parent object. Type discovery
 * helpers scan the declaring assembly for subclasses or implementers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Reflection.Emit;
using Battlehub.RTEditor;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Mod_TypeReflectionManager
{
    /// <summary>
    /// 获取所有的类型
    /// </summary>
    /// <param name="value"></param>
    /// <typeparam name="T"></typeparam>
    public static List<TypeDrawElementData> GetDrawTypeField<T>(T value)
    {
        // One element is produced per displayable public instance field, each carrying the owning
        // object so later reads and writes go through FieldInfo on that instance. A null value
        // gives an empty list.
        List<TypeDrawElementData> returnList = new List<TypeDrawElementData>();
        if (value == null)
        {
            return returnList;
        }

        // Leaf values and collections are not split into fields. The result is then a single
        // element with SearchInfo false and no FieldInfo or ParentValue, which tells the caller to
        // draw the value as a whole.
        if (!_CheckTypeCanSearch(value.GetType()) || _CheckTypeContainerAndBatch<T>(value.GetType(), value))
        {
            TypeDrawElementData tarEle = new TypeDrawElementData();
            tarEle.SearchInfo = false;
            returnList.Add(tarEle);
            return returnList;
        }

        // Only public instance fields are listed; properties and private fields are never drawn.
        FieldInfo[] infos = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);

        foreach (var tarField in infos)
        {
            if (CheckFieldIsDisplay(tarField))
            {
                TypeDrawElementData typeData = new TypeDrawElementData();
                typeData.ParentValue = value;
                typeData.FieldInfo = tarField;
                // Records whether this field's own type should later be expanded into sub-fields.
                typeData.SearchInfo = _CheckTypeCanSearch(tarField.FieldType);
                returnList.Add(typeData);
            }
        }

        return returnList;
    }

    /// <summary>
    /// 检测是否是一个引用类型
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static bool _CheckTypeCanSearch(Type value)
    {
        // Returns false for types drawn as a single editor. The BaseType test matches every enum.
        // Any type not listed, such as double, Vector3 or a user class, returns true and is
        // expanded.
        if (value == typeof(int)) return false;
        if (value == typeof(string)) return false;
        if (value == typeof(float)) return false;
        if (value == typeof(uint)) return false;
        if (value == typeof(bool)) return false;
        if (value.BaseType == typeof(Enum)) return false;
        if (value == typeof(long)) return false;
        if (value == typeof(Transform)) return false;
        if (value == typeof(GameObject)) return false;
        return true;
    }

    /// <summary>
    /// 常规引用的类型数据
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CheckTypeIsValueType(Type value)
    {
        // True only for int, string, float, uint and long. Bool and enums return false here, even
        // though _CheckTypeCanSearch also treats them as leaves.
        if (value == typeof(int)) return true;
        if (value == typeof(string)) return true;
        if (value == typeof(float)) return true;
        if (value == typeof(uint)) return true;
        if (value == typeof(long)) return true;
        return false;
    }

    private static bool _CheckTypeContainerAndBatch<T>(Type type, T value)
    {
        // The first test matches only the abstract Array type itself. Concrete arrays are caught
        // by the IList test, because every array implements IList.
        if (type == typeof(Array)) return true;
        if (value is IList) return true;
        if (value is IDictionary) return true;
        return false;
    }

    /// <summary>
    /// 获取描述
    /// </summary>
    public static LabelTextAttribute GetLabelText(FieldInfo fieldInfo)
    {
        if (fieldInfo == null)
        {
            return null;
        }

        // Returns null when the field has no LabelText; GetLabName then falls back to the field
        // name.
        return fieldInfo.GetCustomAttribute<LabelTextAttribute>();
    }

    public static LabelTextAttribute GetLabelText(Type type)
    {
        if (type == null)
        {
            return null;
        }

        // Same lookup on the type itself, which is used for the display names of selectable types.
        return type.GetCustomAttribute<LabelTextAttribute>();
    }

    public static TabGroupAttribute GetTabName(FieldInfo fieldInfo)
    {
        if (fieldInfo == null)
        {
            return null;
        }

        // A null result puts the field in the untabbed default group.
        return fieldInfo.GetCustomAttribute<TabGroupAttribute>();
    }


    /// <summary>
    /// 获取所有菜单数据
    /// </summary>
    /// <param name="drawElementDatas"></param>
    /// <returns></returns>
    public static List<TabGroupSplitData> GetTabGroups(List<TypeDrawElementData> drawElementDatas)
    {
        // Fields without a TabGroup go to an unnamed default group. A tab is keyed by its TabName,
        // or by its TabId when TabName is empty, so fields sharing that string share one group,
        // and groups keep first-seen order.
        List<TabGroupSplitData> returnDatas = new List<TabGroupSplitData>();
        TabGroupSplitData defaultGroup = new TabGroupSplitData();
        defaultGroup.TabName = string.Empty;

        for (int i = 0; i < drawElementDatas.Count; i++)
        {
            TabGroupAttribute tarTabName = GetTabName(drawElementDatas[i].FieldInfo);
            if (tarTabName == null)
            {
                defaultGroup.DrawDatas.Add(drawElementDatas[i]);
                continue;
            }

            string tarTabString = string.Empty;
            if (string.IsNullOrEmpty(tarTabName.TabName))
            {
                tarTabString = tarTabName.TabId;
            }
            else
            {
                tarTabString = tarTabName.TabName;
            }

            // Matching is by exact string, so two attributes with different ids but the same
            // TabName merge into one group.
            TabGroupSplitData tarGroup = returnDatas.Find(o => o.TabName == tarTabString);
            if (tarGroup != null)
            {
                tarGroup.DrawDatas.Add(drawElementDatas[i]);
            }
            else
            {
                TabGroupSplitData newGroup = new TabGroupSplitData();
                newGroup.TabName = tarTabString;
                newGroup.DrawDatas.Add(drawElementDatas[i]);
                returnDatas.Add(newGroup);
            }
        }

        // The default group is added, and placed first, only when at least one named tab exists.
        // For example, fields A (no tab), B (tab X) and C (tab X) give ["": A] then ["X": B, C].
        // With no tabs at all the result is empty even though fields exist.
        if (returnDatas.Count > 0 && defaultGroup.DrawDatas.Count > 0)
        {
            returnDatas.Insert(0, defaultGroup);
        }

        return returnDatas;
    }


    /// <summary>
    /// 检测字段信息是否可以显示
    /// </summary>
    /// <param name="fieldInfo"></param>
    /// <returns></returns>
    public static bool CheckFieldIsDisplay(FieldInfo fieldInfo)
    {
        // A null field counts as displayable.
        if (fieldInfo == null)
        {
            return true;
        }

        // Either Unity's HideInInspector or HideCustomEditorToolAttribute hides the field from the
        // runtime editor.
        HideInInspector hide = fieldInfo.GetCustomAttribute<HideInInspector>();
        if (hide != null)
        {
            return false;
        }

        HideCustomEditorToolAttribute hideCustom = fieldInfo.GetCustomAttribute<HideCustomEditorToolAttribute>();

        if (hideCustom != null)
        {
            return false;
        }

        return true;
    }


    public static List<Type> GetAllChildTypes(Type parentType, bool isAddThis = false)
    {
        List<Type> subType = new List<Type>();

        // Classes are matched by inheritance and interfaces by implementation. isAddThis has an
        // effect only for classes.
        if (!parentType.IsInterface)
        {
            subType = GetSubClassNames(parentType, isAddThis);
        }
        else
        {
            subType = GetInterfaceSubClassNames(parentType);
        }

        return subType;
    }
    /// <summary>
    /// 创建目标类型名称
    /// </summary>
    /// <param name="typeList"></param>
    /// <returns></returns>
    public static List<object> GetTypeNameList(List<Type> typeList)
    {
        // Each display name is the type's LabelText when it has one, otherwise the short type
        // name. The list stays index-aligned with typeList, so a dropdown index maps straight back
        // to a Type.
        List<object> returnList = new List<object>();
        for (int i = 0; i < typeList.Count; i++)
        {
            LabelTextAttribute lab = GetLabelText(typeList[i]);
            if (lab != null)
            {
                returnList.Add(lab.Text);
            }
            else
            {
                returnList.Add(typeList[i].Name);
            }
        }

        return returnList;
    }

    public static List<Type> GetSubClassNames(Type parentType, bool isAddThis = false)
    {
        List<Type> returnNames = new List<Type>();
        // Only the assembly declaring parentType is scanned. IsSubclassOf excludes parentType
        // itself, which is why isAddThis adds it separately at the front.
        Type[] all = parentType.Assembly.GetTypes();

        if (isAddThis)
        {
            returnNames.Add(parentType);
        }

        foreach (var tarType in all)
        {
            if (tarType.IsSubclassOf(parentType))
            {
                returnNames.Add(tarType);
            }
        }

        return returnNames;
    }

    public static List<Type> GetInterfaceSubClassNames(Type interFaceType)
    {
        List<Type> returnNames = new List<Type>();
        if (!interFaceType.IsInterface)
        {
            return returnNames;
        }

        // Same single-assembly scan. GetInterfaces also reports interfaces inherited through base
        // classes and other interfaces, so derived and abstract classes are included, while
        // interfaces that extend this one are skipped.
        Type[] all = Assembly.GetAssembly(interFaceType).GetTypes(); //通过接口类型获取程序集类型

        foreach (var tarType in all)
        {
            if (!tarType.IsInterface)
            {
                Type[] interType = tarType.GetInterfaces();
                foreach (var tarInShip in interType)
                {
                    if (tarInShip == interFaceType)
                    {
                        returnNames.Add(tarType);
                        break;
                    }
                }
            }
        }

        return returnNames;
    }


    /// <summary>
    /// Does nothing when the target object or field is null. A tarObj whose type does not fit the
    /// field makes FieldInfo.SetValue throw.
    /// </summary>
    public static void SetReflectTypeValue(object orginObj, object tarObj, FieldInfo tarFieldinfo)
    {
        if (orginObj == null)
        {
            return;
        }

        if (tarFieldinfo == null)
        {
            return;
        }

        tarFieldinfo.SetValue(orginObj, tarObj);
    }

    public static void SetReflectTypeValue(TypeDrawElementData typeData, EFieldValueType valueType, string tarValue)
    {
        if (typeData == null)
        {
            return;
        }

        if (typeData.ParentValue == null)
        {
            return;
        }

        // Turns editor text into the field's type. For the numeric kinds, empty text writes 0, and
        // a failed parse logs an error but still writes 0 because TryParse sets its out value to
        // zero on failure; for example, "12a" for an Int field stores 0. Bool, collection and None
        // kinds have no case here and leave the field unchanged.
        switch (valueType)
        {
            //是否Int
            case EFieldValueType.Int:
                int intVal = 0;
                if (!string.IsNullOrEmpty(tarValue))
                {
                    if (!int.TryParse(tarValue, out intVal))
                    {
                        Debug.LogError("转换Int失败");
                    }
                }

                typeData.FieldInfo.SetValue(typeData.ParentValue, intVal);
                break;
            //是否UInt
            case EFieldValueType.UInt:
                uint uIntVal = 0;
                if (!string.IsNullOrEmpty(tarValue))
                {
                    if (!uint.TryParse(tarValue, out uIntVal))
                    {
                        Debug.LogError("转换UInt失败");
                    }
                }

                typeData.FieldInfo.SetValue(typeData.ParentValue, uIntVal);
                break;

            //是否Float
            case EFieldValueType.Float:
                float floatVal = 0;
                if (!string.IsNullOrEmpty(tarValue))
                {
                    if (!float.TryParse(tarValue, out floatVal))
                    {
                        Debug.LogError("转换Float失败");
                    }
                }

                typeData.FieldInfo.SetValue(typeData.ParentValue, floatVal);
                break;
            //是否String
            case EFieldValueType.String:
                // Strings are stored exactly as given, including empty.
                typeData.FieldInfo.SetValue(typeData.ParentValue, tarValue);
                break;
            //是否枚举
            case EFieldValueType.Enum:
                // Empty text leaves an enum field unchanged. Parse errors are logged instead of
                // thrown, so the field keeps its old value. Enum.Parse accepts member names,
                // comma-separated flag names and numeric strings.
                if (string.IsNullOrEmpty(tarValue))
                {
                    return;
                }

                try
                {
                    typeData.FieldInfo.SetValue(typeData.ParentValue, Enum.Parse(typeData.FieldInfo.FieldType, tarValue));
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message + "   " + typeData.FieldInfo.FieldType.ToString() + " 错误数值： " + tarValue);
                }

                break;
        }
    }

    public static void SetReflectTypeValue(TypeDrawElementData typeData, bool tarValue)
    {
        // There are no null checks here; the element must already have FieldInfo and ParentValue
        // set.
        typeData.FieldInfo.SetValue(typeData.ParentValue, tarValue);
    }


    /// <summary>
    /// 获取字段的数据类型
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static EFieldValueType GetFieldEnmuType(Type value)
    {
        // Order matters. long, Transform and GameObject return None before any other test, enums
        // are found through their BaseType, and arrays, generic List<T> and any IDictionary each
        // get their own kind. Every other type, such as double or a user class, is None.
        if (value == typeof(long)) return EFieldValueType.None;
        if (value == typeof(uint)) return EFieldValueType.UInt;
        if (value == typeof(Transform)) return EFieldValueType.None;
        if (value == typeof(GameObject)) return EFieldValueType.None;
        if (value == typeof(int)) return EFieldValueType.Int;
        if (value == typeof(string)) return EFieldValueType.String;
        if (value == typeof(float)) return EFieldValueType.Float;
        if (value == typeof(bool)) return EFieldValueType.Bool;
        if (value.BaseType == typeof(Enum)) return EFieldValueType.Enum;
        if (value == typeof(Array) || value.IsArray) return EFieldValueType.Array;
        if (value.IsGenericType && (value.GetGenericTypeDefinition() == typeof(List<>))) return EFieldValueType.List;
        if (typeof(System.Collections.IDictionary).IsAssignableFrom(value)) return EFieldValueType.Dict;
        return EFieldValueType.None;
    }

    public static List<EnumReflectData> GetEnumNames(Type enumType)
    {
        // A type that is not an enum yields an empty list.
        List<EnumReflectData> retrutnData = new List<EnumReflectData>();
        if (enumType.BaseType != typeof(Enum))
        {
            return retrutnData;
        }


        string[] names = Enum.GetNames(enumType);

        Array valueArr = Enum.GetValues(enumType);
        IEnumerator eums = valueArr.GetEnumerator();

        for (int i = 0; i < names.Length; i++)
        {
            EnumReflectData dat = new EnumReflectData();
            dat.FieldName = names[i];

            // Each member's display text is the LabelText on its enum field, otherwise the member
            // name. FieldName always keeps the raw name, which SetReflectTypeValue can pass to
            // Enum.Parse.
            FieldInfo tarField = enumType.GetField(names[i]);
            if (tarField != null)
            {
                LabelTextAttribute lab = GetLabelText(tarField);
                if (lab != null)
                {
                    dat.NameKey = lab.Text;
                }
                else
                {
                    dat.NameKey = names[i];
                }
            }
            else
            {
                dat.NameKey = names[i];
            }


            retrutnData.Add(dat);
        }

        return retrutnData;
    }

    /// <summary>
    /// 获取目标程序集下的所有继承 type 的类
    /// </summary>
    /// <param name="assembly">目标程序集</param>
    /// <param name="type">继承的类</param>
    /// <returns></returns>
    public static List<Type> GetAllDerivedTypes(Assembly assembly, Type type)
    {
        // Uses IsAssignableFrom, so unlike GetSubClassNames this matches subclasses and
        // implementers alike. It includes interfaces and abstract types and excludes only the type
        // itself.
        return assembly.GetTypes()
            .Where(t => t != type && type.IsAssignableFrom(t))
            .ToList();
    }

    /// <summary>
    /// 获取目标程序集下的所有继承 type 的类
    /// </summary>
    /// <param name="type">继承的类</param>
    /// <returns></returns>
    public static List<Type> GetAllDerivedTypes(Type type)
    {
        // Searches only the assembly that declares the type.
        return GetAllDerivedTypes(Assembly.GetAssembly(type), type);
    }

    public static string GetLabName(FieldInfo tarField)
    {
        LabelTextAttribute lab = GetLabelText(tarField);
        if (lab != null)
        {
            return lab.Text;
        }

        // Falls back to the raw field name when there is no label.
        return tarField.Name;
    }

    public static ValueDropdownAttribute GetValueDropdownAttribute(FieldInfo fieldInfo)
    {
        if (fieldInfo == null)
        {
            return null;
        }

        // Logs the getter string through GameHelper.MyDebug when the attribute is present. The
        // attribute is returned either way, and is null when absent.
        ValueDropdownAttribute attribute = fieldInfo.GetCustomAttribute<ValueDropdownAttribute>();
        if (attribute != null)
        {
            GameHelper.MyDebug(attribute.ValuesGetter, 3);
        }

        return attribute;
    }


    public static RuntimeBindAttribute GetValueRuntimeBindAttribute(FieldInfo fieldInfo)
    {
        if (fieldInfo == null)
        {
            return null;
        }

        // Same pattern for the runtime-binding attribute, logging its resource type and action
        // name.
        RuntimeBindAttribute attribute = fieldInfo.GetCustomAttribute<RuntimeBindAttribute>();
        if (attribute != null)
        {
            GameHelper.MyDebug(attribute.BindResourceType.ToString() + "  " + attribute.BindAcitionName, 3);
        }

        return attribute;
    }

    public static FieldInfo GetTarAttrFieldInfo(Type tarType, string attrName)
    {
        // Finds a public instance or static field by exact name, or returns null.
        return tarType.GetField(attrName);
    }

    /// <summary>
    /// 创建运行时绑定数据
    /// </summary>
    /// <param name="bindAttr"></param>
    public static List<TMP_Dropdown.OptionData> CreatRuntimeBindData(ValueDropdownAttribute bindAttr, object parentObj, TMP_Dropdown inputDrop, string defaultValue, string nowValue)
    {
        // Fills a TMP dropdown from the attribute's data source. Option 0 is defaultValue,
        // followed by each item's ToString, and the dropdown's selection is set to the option
        // matching nowValue.
        List<TMP_Dropdown.OptionData> tmp_Dropdowns = new List<TMP_Dropdown.OptionData>();

        if (bindAttr == null)
        {
            return tmp_Dropdowns;
        }


        if (parentObj == null)
        {
            return tmp_Dropdowns;
        }

        List<object> tarList = GetBindData(bindAttr, parentObj);
        // With no source data the dropdown is left untouched and the returned list is empty.
        if (tarList.Count <= 0)
        {
            return tmp_Dropdowns;
        }

        int setIndex = 0;
        inputDrop.ClearOptions();
        tmp_Dropdowns.Add(new TMP_Dropdown.OptionData(defaultValue));
        if (tarList != null)
        {
            for (int i = 0; i < tarList.Count; i++)
            {
                string str = tarList[i].ToString();
                tmp_Dropdowns.Add(new TMP_Dropdown.OptionData(str));
                if (!string.IsNullOrEmpty(nowValue))
                {
                    if (nowValue == str)
                    {
                        // The +1 skips the default entry at index 0. For example, items [a, b, c]
                        // with nowValue "b" give options [default, a, b, c] and a selection of 2.
                        // If nothing matches, the selection stays 0, the default. If several items
                        // match, the last one wins.
                        setIndex = i + 1;
                    }
                }
            }
        }

        // ClearOptions ran earlier, so the dropdown ends with exactly these options.
        inputDrop.AddOptions(tmp_Dropdowns);
        inputDrop.value = setIndex;
        return tmp_Dropdowns;
    }

    /// <summary>
    /// 获取绑定的数据
    /// </summary>
    /// <param name="bindAttr"></param>
    /// <param name="parentObj"></param>
    /// <returns></returns>
    public static List<object> GetBindData(ValueDropdownAttribute bindAttr, object parentObj)
    {
        // Copies the items into a new list. A null source gives an empty list, and a non-null
        // source that is not an IList is logged and also gives an empty list.
        List<object> returnList = new List<object>();
        object inputObj = GetOrginBindData(bindAttr, parentObj);
        if (inputObj != null)
        {
            IList list = inputObj as IList;

            if (list == null)
            {
                Debug.LogError("获取数据转换失败");
                return returnList;
            }

            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    returnList.Add(list[i]);
                }
            }
        }

        return returnList;
    }

    /// <summary>
    /// 获取绑定的数据
    /// </summary>
    /// <param name="bindAttr"></param>
    /// <param name="parentObj"></param>
    /// <returns></returns>
    public static object GetOrginBindData(ValueDropdownAttribute bindAttr, object parentObj)
    {
        object tarObj = null;
        List<object> returnList = new List<object>();

        var getterName = bindAttr.ValuesGetter;
        string expressionString = String.Empty;
        // A getter containing '@' is compiled as an Odin expression against parentObj's type,
        // after its first character is dropped. Otherwise the name is looked up as a public
        // method, then as a public property.
        if (getterName.IndexOf("@") != -1)
        {
            string tarString = getterName.Substring(1);
            string errorMessage = null;
            var tarDeter = Sirenix.OdinInspector.Editor.Expressions.ExpressionUtility.ParseExpression(tarString, false, parentObj.GetType(), out errorMessage, true);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                Debug.LogError(errorMessage);
                // On an expression error the empty returnList is returned rather than null, so
                // GetBindData sees an IList with zero items.
                return returnList;
            }

            try
            {
                // A failing evaluation is logged and leaves tarObj null.
                tarObj = tarDeter.DynamicInvoke(parentObj);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        else
        {
            var type = parentObj.GetType();
            var refelctMethod = type.GetMethod(getterName);
            if (refelctMethod != null)
            {
                // The method is invoked with no arguments, so it must be parameterless.
                tarObj = refelctMethod.Invoke(parentObj, null);
            }
            else
            {
                var refelctProp = type.GetProperty(getterName);
                if (refelctProp != null)
                {
                    tarObj = refelctProp.GetValue(parentObj);
                }
            }
        }

        // Null when no method or property of that name exists.
        return tarObj;
    }

    /// <summary>
    /// Resolves the ShowIf condition the same way as GetOrginBindData and then reads the result as
    /// a bool.
    /// </summary>
    public static bool GetShowIfResult(ShowIfAttribute showIfAttribute, object parentObj)
    {
        if (showIfAttribute == null)
        {
            return true;
        }

        if (parentObj == null)
        {
            return true;
        }

        object tarObj = null;
        // Defaults to visible. A missing attribute, null parent, unresolved member, failed
        // expression or parse error, or any caught exception all return true.
        bool rtuenResult = true;
        string expressionString = String.Empty;
        string tarCondition = String.Empty;
        try
        {
            tarCondition = showIfAttribute.Condition;
            if (tarCondition.IndexOf("@") != -1)
            {
                string tarString = tarCondition.Substring(1);
                string errorMessage = null;
                var tarDeter = Sirenix.OdinInspector.Editor.Expressions.ExpressionUtility.ParseExpression(tarString, false, parentObj.GetType(), out errorMessage, true);

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    Debug.LogError(errorMessage);
                    return rtuenResult;
                }

                try
                {
                    tarObj = tarDeter.DynamicInvoke(parentObj);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                    return rtuenResult;
                }
            }
            else
            {
                var type = parentObj.GetType();
                var refelctMethod = type.GetMethod(tarCondition);
                if (refelctMethod != null)
                {
                    tarObj = refelctMethod.Invoke(parentObj, null);
                }
                else
                {
                    var refelctProp = type.GetProperty(tarCondition);
                    if (refelctProp != null)
                    {
                        tarObj = refelctProp.GetValue(parentObj);
                    }
                }
            }

            if (tarObj != null)
            {
                try
                {
                    // bool.Parse accepts only "true" or "false" in any letter case, with
                    // surrounding whitespace. A condition that yields, for example, an int logs
                    // the error and keeps true.
                    rtuenResult = bool.Parse(tarObj.ToString());
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message + "当前数据: " + tarObj.ToString() + " 目标字符串: " + tarCondition);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }

        return rtuenResult;
    }

    public static object GetTarTypeDefauleValue(Type tarType)
    {
        // Gives the starting value for a new field or list item: numeric, string and bool types
        // get their zero or empty value.
        if (tarType == typeof(int)
            || tarType == typeof(float)
            || tarType == typeof(uint)
            || tarType == typeof(long))
        {
            return 0;
        }

        if (tarType == typeof(string))
        {
            return string.Empty;
        }

        if (tarType == typeof(bool))
        {
            return false;
        }

        if (tarType.BaseType == typeof(Enum))
        {
            // Enums start at the first entry that GetEnumValues returns.
            return tarType.GetEnumValues().GetValue(0);
        }

        // MonoBehaviours and interfaces are left null rather than constructed.
        if (tarType.IsSubclassOf(typeof(MonoBehaviour)))
        {
            return null;
        }

        if (tarType.IsInterface)
        {
            return null;
        }

        // Any other type must be a struct or have a public parameterless constructor, otherwise
        // Activator.CreateInstance throws.
        var obj = Activator.CreateInstance(tarType);


        return obj;
    }

    /// <summary>
    /// 设置输入框的高度
    /// </summary>
    /// <param name="editor"></param>
    /// <param name="textArearAttr"></param>
    public static void SetTextAreaHeight(PropertyEditor editor, TextAreaAttribute textArearAttr)
    {
        if (textArearAttr == null)
        {
            return;
        }

        LayoutElement element = editor.transform.GetComponent<LayoutElement>();
        if (element == null)
        {
            return;
        }

        // Each text-area line gets 22 units of preferred height, so minLines 3 gives 66. A
        // minLines of 0 or less leaves the height unchanged, and maxLines is not read.
        if (textArearAttr.minLines > 0)
        {
            element.preferredHeight = 22 * textArearAttr.minLines;
        }
    }

    /// <summary>
    /// 改变后运行目标方法
    /// </summary>
    /// <param name="changeAttr"></param>
    /// <param name="parentObj"></param>
    public static void RunValueChangeAttrFunc(OnValueChangedAttribute changeAttr, object parentObj)
    {
        // Invokes the named public parameterless method on parentObj. A missing method is only
        // reported through MyDebug, and exceptions from the call are logged, not rethrown. For an
        // async void target such as ReverseAssignment, Invoke returns as soon as the method first
        // awaits.
        var actionName = changeAttr.Action;
        var tarFunc = parentObj.GetType().GetMethod(actionName);
        try
        {
            if (tarFunc != null)
            {
                tarFunc.Invoke(parentObj, null);
            }
            else
            {
                GameHelper.MyDebug("未读取到配置的目标： " + changeAttr.Action, 0);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }


    /// <summary>
    /// 获取int反射数据
    /// </summary>
    /// <param name="elementData"></param>
    /// <returns></returns>
    public static int GetIntReflectValue(this TypeDrawElementData elementData)
    {
        // Reads the field through ParentValue and converts it via its string form. A null element,
        // parent or value gives 0, and text that does not parse logs and gives 0; an enum field,
        // for instance, yields its name and so 0.
        int intVal = 0;
        if (elementData == null)
        {
            return 0;
        }

        if (elementData.ParentValue == null)
        {
            return 0;
        }

        var tarVal = elementData.FieldInfo.GetValue(elementData.ParentValue);
        if (tarVal == null)
        {
            return 0;
        }

        if (!int.TryParse(tarVal.ToString(), out intVal))
        {
            Debug.LogError("反射转换Int数据失败");
        }

        return intVal;
    }

    /// <summary>
    /// 获取uint反射数据
    /// </summary>
    /// <param name="elementData"></param>
    /// <returns></returns>
    public static uint GetUIntReflectValue(this TypeDrawElementData elementData)
    {
        // Same path for uint. A negative number stored in the field fails to parse and returns 0.
        uint uIntVal = 0;
        if (elementData == null)
        {
            return 0;
        }

        if (elementData.ParentValue == null)
        {
            return 0;
        }

        var tarVal = elementData.FieldInfo.GetValue(elementData.ParentValue);
        if (tarVal == null)
        {
            return 0;
        }

        if (!uint.TryParse(tarVal.ToString(), out uIntVal))
        {
            Debug.LogError("反射转换Int数据失败");
        }

        return uIntVal;
    }


    /// <summary>
    /// 获取string反射数据
    /// </summary>
    /// <param name="elementData"></param>
    /// <returns></returns>
    public static string GetStringRefelctValue(this TypeDrawElementData elementData)
    {
        // Null inputs give an empty string; otherwise the result is the value's ToString.
        string str = string.Empty;
        if (elementData == null)
        {
            return string.Empty;
        }

        if (elementData.ParentValue == null)
        {
            return string.Empty;
        }

        var tarVal = elementData.FieldInfo.GetValue(elementData.ParentValue);
        if (tarVal == null)
        {
            return string.Empty;
        }

        return tarVal.ToString();
    }


    /// <summary>
    /// 获取float反射数据
    /// </summary>
    /// <param name="elementData"></param>
    /// <returns></returns>
    public static float GetFloatReflectValue(this TypeDrawElementData elementData)
    {
        // Same path for float. An int field works too, since its text parses as a float.
        float floatVal = 0;
        if (elementData == null)
        {
            return 0;
        }

        if (elementData.ParentValue == null)
        {
            return 0;
        }

        var tarVal = elementData.FieldInfo.GetValue(elementData.ParentValue);
        if (tarVal == null)
        {
            return 0;
        }

        if (!float.TryParse(tarVal.ToString(), out floatVal))
        {
            Debug.LogError("反射转换Float数据失败");
        }

        return floatVal;
    }

    /// <summary>
    /// 获取bool反射数据
    /// </summary>
    /// <param name="elementData"></param>
    /// <returns></returns>
    public static bool GetBoolReflectValue(this TypeDrawElementData elementData)
    {
        // Convert.ToBoolean accepts bools, numbers (nonzero means true) and the strings "True" and
        // "False". Other strings throw FormatException, which is not caught here.
        if (elementData == null)
        {
            return false;
        }

        if (elementData.ParentValue == null)
        {
            return false;
        }

        var tarVal = elementData.FieldInfo.GetValue(elementData.ParentValue);
        if (tarVal == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(tarVal.ToString()))
        {
            return false;
        }

        return Convert.ToBoolean(tarVal);
    }

    public static int ObjectRangeInt(object tarObj)
    {
        // Converts a value of unknown type through its text. Null gives 0, and unparseable text
        // logs and gives 0; for example, 2.5 becomes 0, not 2.
        if (tarObj == null)
        {
            return 0;
        }

        int tarInt = 0;
        if (!int.TryParse(tarObj.ToString(), out tarInt))
        {
            Debug.LogError("Object转Int失败");
        }

        return tarInt;
    }

    /// <summary>
    /// Same for uint, where a negative value also logs and gives 0.
    /// </summary>
    public static uint ObjectRangeUInt(object tarObj)
    {
        if (tarObj == null)
        {
            return 0;
        }

        uint tarInt = 0;
        if (!uint.TryParse(tarObj.ToString(), out tarInt))
        {
            Debug.LogError("Object转Int失败");
        }

        return tarInt;
    }

    /// <summary>
    /// Same for float. Any number whose text parses, such as 3 or 2.5, is kept.
    /// </summary>
    public static float ObjectToFloat(object tarObj)
    {
        if (tarObj == null)
        {
            return 0;
        }

        float tarInt = 0;
        if (!float.TryParse(tarObj.ToString(), out tarInt))
        {
            Debug.LogError("Object转Int失败");
        }

        return tarInt;
    }

    public static List<string> GetValueDropdownBindDataList(string ValuesGetter)
    {
        // Maps a dotted getter string, such as one from a ValueDropdown attribute, to a list in
        // CreatorHelper.ModuleEditorInfo chosen by its last segment; "A.B.RoomList" returns
        // RoomList. An empty string, a string with no dot, one whose first segment contains
        // MODHelper, or one with an unknown last segment gives an empty list.
        List<string> returnList = new List<string>();

        if (string.IsNullOrEmpty(ValuesGetter))
        {
            return returnList;
        }

        var tarBindArry = ValuesGetter.Split('.');
        if (tarBindArry.Length <= 1)
        {
            return returnList;
        }

        string tarBind = tarBindArry[0];

        if (tarBind.IndexOf("MODHelper") != -1)
        {
            return returnList;
        }

        string key = tarBindArry[tarBindArry.Length - 1];

        switch (key)
        {
            case "PerformaceStatusList":
                returnList = CreatorHelper.ModuleEditorInfo.PerformaceStatusList;
                break;
            case "RoomList":
                returnList = CreatorHelper.ModuleEditorInfo.RoomList;
                break;
            case "NodeList":
                returnList = CreatorHelper.ModuleEditorInfo.NodeList;
                break;
            case "WayList":
                returnList = CreatorHelper.ModuleEditorInfo.WayList;
                break;
            case "NpcList":
                returnList = CreatorHelper.ModuleEditorInfo.NpcList;
                break;
            case "ChaptRecords":
                returnList = CreatorHelper.ModuleEditorInfo.ChaptRecords;
                break;
            case "ClueRecords":
                returnList = CreatorHelper.ModuleEditorInfo.ClueRecords;
                break;
            case "StageNodes":
                returnList = CreatorHelper.ModuleEditorInfo.StageNodes;
                break;
            case "MapKeys":
                returnList = CreatorHelper.ModuleEditorInfo.MapKeys;
                break;
            case "ShopKeys":
                returnList = CreatorHelper.ModuleEditorInfo.ShopKeys;
                break;
            case "RuleModuleClueKeys":
                returnList = CreatorHelper.ModuleEditorInfo.RuleModuleClueKeys;
                break;
        }

        return returnList;
    }
}

/// <summary>
/// NameKey is the text shown to the user, and FieldName is the raw enum member name.
/// </summary>
public class EnumReflectData
{
    public string NameKey;

    public string FieldName;
}

/// <summary>
/// One drawable entry: the object that owns a field and the field itself. Both are null for the
/// whole-value entry GetDrawTypeField emits for leaf or collection values.
/// </summary>
public class TypeDrawElementData
{
    /// <summary>
    /// 父级数据类型引用
    /// </summary>
    public object ParentValue;

    public FieldInfo FieldInfo;

    /// <summary>
    /// True when the field's type should be expanded into sub-fields, false when it is drawn as a
    /// single editor.
    /// </summary>
    public bool SearchInfo = true;
}


/// <summary>
/// 分类数据
/// </summary>
public class TabGroupSplitData
{
    /// <summary>
    /// Empty for the default group of untabbed fields.
    /// </summary>
    public string TabName;

    public List<TypeDrawElementData> DrawDatas = new List<TypeDrawElementData>();
}
