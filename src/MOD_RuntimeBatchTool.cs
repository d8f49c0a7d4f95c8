/*
 * Walks an object graph by reflection and passes each value it reaches to a callback, depth first.
 * A value goes to the callback before its own contents are searched. Lists and dictionaries have
 * their elements visited instead of their fields, and any other non-leaf object has its instance
 * fields visited. Leaf types stop the descent.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Reflection;

public class MOD_RuntimeBatchTool
{
  public static void SearchOptionAndBatch<T>(T value, UnityAction<object> callBack)
  {
    if (value == null)
      return;
    // Fields are checked by their declared type, and this line checks the runtime type. So a field
    // declared as object that holds a boxed int still reaches the callback, and the recursive call
    // then stops here because int is primitive.
    if (!MOD_RuntimeBatchTool.CheckTypeCanSearch(value.GetType()) || value.GetType().IsPrimitive)
      return;
    // A container is handled only through its elements, so the fields of a custom list or
    // dictionary class are not visited.
    if (MOD_RuntimeBatchTool.CheckTypeContainerAndBatch<T>(value.GetType(), value, callBack))
      return;
    FieldInfo[] fields = value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    for (int i = 0; i < fields.Length; ++i)
    {
      object fieldValue = fields[i].GetValue((object) value);
      if (fieldValue != null && MOD_RuntimeBatchTool.CheckTypeCanSearch(fields[i].FieldType))
      {
        callBack(fieldValue);
        MOD_RuntimeBatchTool.SearchOptionAndBatch<object>(fieldValue, callBack);
      }
    }
  }

  /// <summary>
  /// Types listed here are leaves and are never descended into. Any other non-primitive value
  /// type, such as a struct, is still walked field by field.
  /// </summary>
  private static bool CheckTypeCanSearch(Type value) => !(value == typeof (int)) && !(value == typeof (string)) && !(value == typeof (float)) && !(value == typeof (uint)) && !(value == typeof (bool)) && !(value.BaseType == typeof (Enum)) && !(value == typeof (long)) && !(value == typeof (Transform)) && !(value == typeof (GameObject));

  private static bool CheckTypeContainerAndBatch<T>(
    Type type,
    T value,
    UnityAction<object> callBack)
  {
    if (type == typeof (Array))
    {
      IEnumerator enumerator = (value as Array).GetEnumerator();
      while (enumerator.MoveNext())
      {
        callBack(enumerator.Current);
        MOD_RuntimeBatchTool.SearchOptionAndBatch<object>(enumerator.Current, callBack);
      }
      return true;
    }
    // Elements reach the callback whatever their type, including null. The recursive call then
    // returns at once for null or leaf elements.
    if (value is IList objList)
    {
      IEnumerator enumerator = objList.GetEnumerator();
      while (enumerator.MoveNext())
      {
        callBack(enumerator.Current);
        MOD_RuntimeBatchTool.SearchOptionAndBatch<object>(enumerator.Current, callBack);
      }
      return true;
    }
    if (!(value is IDictionary objDic))
      return false;
    ICollection keys = objDic.Keys;
    ICollection values = objDic.Values;
    IEnumerator keyEnumerator = keys.GetEnumerator();
    IEnumerator valueEnumerator = values.GetEnumerator();
    // Every key is visited before any value.
    while (keyEnumerator.MoveNext())
    {
      object current = keyEnumerator.Current;
      callBack(current);
      MOD_RuntimeBatchTool.SearchOptionAndBatch<object>(current, callBack);
    }
    while (valueEnumerator.MoveNext())
    {
      object current = valueEnumerator.Current;
      callBack(current);
      MOD_RuntimeBatchTool.SearchOptionAndBatch<object>(current, callBack);
    }
    return true;
  }
}
