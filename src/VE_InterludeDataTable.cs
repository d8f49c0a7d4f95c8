/*
 * Registers a table that builds no rows of its own. Fresh only runs the base refresh, and
 * CreateNew opens an external web page instead of a config view.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(15)]
public class VE_InterludeDataTable : VE_BaseTable
{

    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData
            {
                InputText = "幕间委托"
            };
    }

    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);

    }


    public override void CreateNew()
    {
        Application.OpenURL("https://editor.example/");
    }
}
