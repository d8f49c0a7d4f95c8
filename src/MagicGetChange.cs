/*
 * Builds the display entry for a gained spell, taking its name from the entry in the loaded spell
 * data whose Id equals magicId.
 */
using UnityEngine;
using MOD;

/// <summary>
/// 获得法术
/// </summary>
public class MagicGetChange : BaseChangeData
{
    public int magicId;

    public override void CreatChangeDec()
    {
        base.CreatChangeDec();

        //1.获取法术数据，用于获取法术名

        MOD.MagicData magicData = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == magicId);

        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = "获得法术",
            InputText = "获得法术"
        };

        //2.组装字符串
        if (magicData != null && magicData.Name != null)
        {
            // If no spell matches or it has no name, DecStr is not assigned. Otherwise the
            // resolved name text is used as both key and input.
            string _magicName = magicData.Name.GetValue();
            this.DecStr = new LocalizationGlobalKeyData()
            {
                TarKey = _magicName,
                InputText = _magicName
            };
        }
    }
}
