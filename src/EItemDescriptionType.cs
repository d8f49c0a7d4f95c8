/// <summary>
/// Item description styles: plain text, or text with an icon.
/// </summary>
public enum EItemDescriptionType
{
    None,

    NormalDesc,

    DescWithIcon,
}
