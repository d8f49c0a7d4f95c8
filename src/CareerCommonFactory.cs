/*
 * Supplies the built-in sheet file name and the save key for shared career data.
 */
using MOD;
using UnityEngine;

//职业 通用公共属性加载器
public class CareerCommonFactory : BaseCommonFactory<MOD.CareerCommonData>
{
    //职业表格内置文件名 自定义的会取Mod内部的DataSheets文件夹内的
    public override string GetFileName()
    {
        return "MOD_CareerCommonData";
    }

    //职业通用数据在存档的Key
    public override string GetSaveKey()
    {
        return "CareerCommonData";
    }
}
