/// <summary>
/// Sprite index of an item charge marker's image switch: Off (an empty charge) or On (a charge
/// left).
/// </summary>
public enum EItemChargeImageSwitch
{
    Off = 0,
    On = 1,
}
