/// <summary>
/// Branch check naming a module and an ending, with Key forwarding to the public _key field.
/// </summary>
[System.Serializable]
public class HallModuleExpCheck : IBranchCheck
{
    public string ModuleKey;
    public string EndingKey;
    public string _key;

    public string Key
    {
        get
        {
            return _key;
        }
        set
        {
            _key = value;
        }
    }
}
