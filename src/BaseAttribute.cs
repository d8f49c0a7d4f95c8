/*
 * Holds a hero's attributes as a map from EHeroAttribute to DiceVariableData, with read, assign
 * and add access and per-attribute bounds. Only GetValue checks for a missing key, logging it and
 * returning 0; the other methods use the dictionary indexer, which throws KeyNotFoundException
 * when the key is absent.
 */
using System; using System.Collections.Generic;using System.Linq; public class BaseAttribute : MOD_ES3Data
{
    //所有的属性
    public Dictionary<EHeroAttribute, DiceVariableData> AttrDict = new Dictionary<EHeroAttribute, DiceVariableData>();
     //获取当前数值的方法;
     public int GetValue( EHeroAttribute type )
     {
         if (!AttrDict.ContainsKey( type )) 
         {
             UnityEngine.Debug.LogError( "不存在："+ type+"");
             return 0;
         }
         return AttrDict[ type].Value;
     }
     //设置当前数值的方法
     public void SetValue( EHeroAttribute type, int value )
     {
         AttrDict[type].Assign(  value );
     }
     //增加当前数值的方法
     public void AddValue( EHeroAttribute type, int addValue )
     {
         AttrDict[ type].Add( addValue);
     }
     public void AddValue( EHeroAttribute type, int addValue ,string key)
     {
         // The keyed overload passes the key first and then the amount to DiceVariableData.Add.
         AttrDict[ type].Add(key, addValue);
     }
     //最大值上限
     public int GetMaxValue( EHeroAttribute type )
     {
         if (AttrDict[type]._isExitMinMax)
         {
             return AttrDict[type].MaxValue;  
         }
         // Without the min/max flag, the upper bound is int.MaxValue and the lower bound below
         // falls back to 0.
         return int.MaxValue;
     }
     //最小值下限
     public int GetMinValue( EHeroAttribute type )
     {
         if (AttrDict[type]._isExitMinMax)
         {
             return AttrDict[type].MinValue; 
         }
         return 0;
     }
}
