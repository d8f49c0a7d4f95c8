/// <summary>
/// Whether a row of the item number detail panel shows a value or a die.
/// </summary>
public enum EUIItemManagementNumDetailElementDataType
{
    Value,
    Dice,
}
