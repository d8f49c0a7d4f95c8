/// <summary>
/// Wraps a speaker config sheet entry for the editor tables, taking its display name from the role
/// name.
/// </summary>
public class VE_SpeakerConfigWrapper : VE_BaseWrapper
{
    public SpeakerConfigData SpeakerConfig
    {
        get
        {
            return Data as SpeakerConfigData;
        }
    }
    public VE_SpeakerConfigWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public override void Intall(BaseSheetData data)
    {
        Data = data;
        Name = SpeakerConfig.RoleName;
    }
}
