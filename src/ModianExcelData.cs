/*
 * Plain record of string fields and one integer count, with no behaviour of its own.
 */
using UnityEngine;
public class ModianExcelData 
{
    public string IdStr;

    public string RewardTitle;

    public int ShopCount;

    public string MoneyStr;

    public string PlayInformaion;

    public string ShopTime;

    public string GetMode;

    public string State;

    public string PlayId;
}
