/// <summary>
/// One chat persona of the hall NPC chat: its key (what the player picks), the service path and
/// keys, and the two instructions it is primed with. A config table saved under FolderName with
/// Key as the config name.
/// </summary>
public class ChatParamData : BaseSheetData
{
    public const string FolderName = "Game/ChatParamData";

    public string Key;
    public string Path;
    public string AppKey;
    public string OrganizeKey;
    public string Instruction0;
    public string Instruction1;

    public override string GetFolderName()
    {
        return FolderName;
    }

    public override string GetConfigName()
    {
        return Key;
    }
}
