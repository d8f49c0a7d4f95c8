/*
 * Checks whether the module being played is ModuleKey and has reached a given ending, with IsExit
 * choosing between requiring that ending and excluding it. The ending is named by EndingKey, or by
 * the text of Localization_Name when EndingKey is empty.
 */
using MOD;
using Sirenix.OdinInspector;

[LabelText("模组结局检测")]
[HelpLinkAttribute("https://help.example/docs/condition-checks#REb6I")]
public class ModuleEndingCheck : BaseBranchCheck
{    
    [LabelText("模组Key"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ModuleKeys")]
    public string ModuleKey;

    [LabelText("结局标题"), ShowIf("@string.IsNullOrEmpty(EndingKey)")]
    public LocalizationKeyData Localization_Name = new LocalizationKeyData();

    
    [LabelText("结局Key")]
    public string EndingKey;

    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // No current module, a different module, and an empty or null ending list all mean the
        // ending is absent, so each returns !IsExit.
        var module = BattleHelper.CurModule;
        if (module == null)
        {
            if (IsExit)
            { return false; }
            else
            { return true; }
        }

        if (module.Key != ModuleKey)
        {
            if (IsExit)
            { return false; }
            else
            { return true; }
        }
        var Endings = module.Endings;
        if (Endings == null || Endings.Count <= 0)
        {
            if (IsExit)
            { return false; }
            else
            { return true; }
        }

        // When EndingKey is empty, the input text of Localization_Name is compared directly
        // against the ending keys, so that text has to equal the ending's key.
        var key = EndingKey;
        //如果是根据名字找结局
        if (string.IsNullOrEmpty(key))
        {
            //转化成结局key
            if (Localization_Name != null)
                key = Localization_Name.InputText;
        }

        for (int i = 0; i < Endings.Count; i++)
        {
            var Ending = Endings[i];
            if (Ending is null)
                continue;
            // An ending must carry ModuleKey as well as the sought key, and null entries are
            // skipped.
            if (Ending.ModuleKey == ModuleKey)
            {
                if (Ending.EndingKey == key)
                {
                    if (IsExit)
                    { return true; }
                    else
                    { return false; }
                }
            }
        }
        // No matching ending was found. For example, with IsExit set, endings A and B and a search
        // for C, the result is false.
        if (IsExit)
        { return false; }
        else
        { return true; }

    }
}
