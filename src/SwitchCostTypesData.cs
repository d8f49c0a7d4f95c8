/*
 * Keeps cost switch records per source key, each with the attributes before and after the switch,
 * a type and a ratio, and lists their types through SwitchTypes.
 */
using System.Collections.Generic;

public class SwitchCostTypesData : MOD_ES3Data
{
    private List<ESwitchCostType> _switchType;

    /// <summary>
    /// Built new on each read with one entry per record in order, so a type held by two records
    /// appears twice.
    /// </summary>
    public List<ESwitchCostType> SwitchTypes
    {
        get
        {
            _switchType = new List<ESwitchCostType>();
            for (int i = 0; i < Records.Count; i++)
            {
                _switchType.Add(Records[i].Type);
            }
            return _switchType;
        }
    }

    public class SwitchCostTypesRecord : MOD_ES3Data
    {
        public string SourceKey;
        //记录属性改变之前的属性
        public MOD.RoleAttrData OriginAttr;
        //属性改变属性
        public MOD.RoleAttrData TargetAttr;
        public ESwitchCostType Type;
        //减免比例 -1为走减免固定值
        public float Ratio = 1;
    }

    //Record map
    public List<SwitchCostTypesRecord> Records = new List<SwitchCostTypesRecord>();
    /// <summary>
    /// Ratio is taken from data, so the default of 1 only applies to records built without setting
    /// it.
    /// </summary>
    public void Add(string sourceKey,MOD.SwitchCostData data)
    {
        Records.Add(new SwitchCostTypesRecord()
        {
            SourceKey = sourceKey,
            TargetAttr = data.RoleAttr,
            OriginAttr = data.OriginRoleAttr,
            Type = data.Type,
            Ratio = data.Ratio
        });
    }
    
    /// <summary>
    /// Removes every record under the key, scanning backwards so that RemoveAt does not shift an
    /// unchecked record past the index.
    /// </summary>
    public void Remove(string sourceKey)
    {
        for (int i = Records.Count - 1; i >= 0; i--)
        {
            if (Records[i].SourceKey == sourceKey)
            {
                Records.RemoveAt(i);
            }
        }
    }
}
