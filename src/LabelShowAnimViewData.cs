/// <summary>
/// Plain settings for a shown label: its text, show and hide styles that both default to Fade, and
/// IsRandomX, which defaults to true.
/// </summary>
public class LabelShowAnimViewData
{
    public string Content;
    public EShowType ShowType = EShowType.Fade;
    public EHideType HideType = EHideType.Fade;
    public bool IsRandomX = true;

    public enum EShowType
    {
        None,
        Fade,
        Step,
    }

    public enum EHideType
    {
        None,
        Fade
    }
}
