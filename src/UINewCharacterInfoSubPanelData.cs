/// <summary>
/// Pairs a sub-panel type with a button name key string, both set once by the constructor.
/// </summary>
public class UINewCharacterInfoSubPanelData
{
   public ENewCharacterInfoSubPanelType SubPanelType;
   public string ButtonNameKey;

    public UINewCharacterInfoSubPanelData(ENewCharacterInfoSubPanelType subPanel, string buttonNameKey)
    {
        SubPanelType = subPanel;
        ButtonNameKey = buttonNameKey;
    }
}
