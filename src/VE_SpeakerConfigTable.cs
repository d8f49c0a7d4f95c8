/*
 * Editor table listing speaker configs: Fresh rebuilds the wrapper list from ResManager's speaker
 * data for the chosen mode, and CreateNew opens a config view for a blank SpeakerConfigData.
 */
using LitJson;
using Sirenix.OdinInspector;
[PropertyOrder(12f)]
public class VE_SpeakerConfigTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return new LocalizationGlobalKeyData { InputText = "语音表" };
    }

    public async override void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        // BuiltIn mode lists built-in entries followed by UGC ones; External lists only RTE
        // entries; any other mode leaves the list empty after base.Fresh.
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.SpeakerDatas.BuildIn.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_SpeakerConfigWrapper(o));
                });

                Singleton<ResManager>.Instance.Data.SpeakerDatas.UGC.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_SpeakerConfigWrapper(o));
                });
                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.SpeakerDatas.RTE.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_SpeakerConfigWrapper(o));
                });
                break;
        }
    }

    public override void CreateNew()
    {
        CreatorHelper.CreatorConfigView(new SpeakerConfigData(), "");
    }
}
