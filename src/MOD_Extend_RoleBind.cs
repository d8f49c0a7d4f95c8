/*
 * Swaps a role's model for one of several linked presets chosen by key. The editor SwitchModel
 * only rebuilds the model of this object's MOD_Data_Npc. The async overload also runs the link's
 * switch option on the map hero, reinstalls the npc's data, copies the name, role key and type
 * overrides, and refreshes enemy AI.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

public class MOD_Extend_RoleBind : MOD_Extend_BaseUnit
{
    public class BindData:MOD_ES3Data
    {
        public string Key;
        public MOD_Data_Npc Link;
        public GamePlayEvent.IOptionFunction Option_Switch;
    }
    
    public List<BindData> Binds = new List<BindData>();

    [Button("切换模型")]
    public async void SwitchModel(string key)
    {
        MOD_Data_Npc npc = gameObject.GetComponent<MOD_Data_Npc>();
        if(npc==null)return;
        // Find returns the first entry with the key, so later duplicates are ignored. With no
        // match the model stays as it is.
        var data = Binds.Find(o => o.Key == key);
        if (data != null)
        {
            npc.DeleteModel();
            npc.CurrentRoleModel = await data.Link.CreateModel(transform);
        }
    }
    
    
    public async Task SwitchModel(string key,MOD_Entity_Npc npc)
    {
        MOD_Data_Npc link = gameObject.GetComponent<MOD_Data_Npc>();
        if(link==null)return;
        var data = Binds.Find(o => o.Key == key);
        if (data != null)
        {
            if (data.Option_Switch != null)
            {
               await data.Option_Switch.Enter(BattleHelper.MapHero,true);
            }
            link.DeleteModel();
            await npc.NpcData.Install(data.Link.RoleConfigId,npc.BattleRole);
            npc.Model = link.CurrentRoleModel = await data.Link.CreateModel(transform);
            npc.SetMoveStateData(ERoleMoveType.Walk);
        }

        // Nothing below runs without a match, since every step reads data.Link.
        if (data == null) return;

        if (data.Link.Localization_OverrideName != null && !string.IsNullOrEmpty(data.Link.Localization_OverrideName.InputText))
        {
            npc.BattleRole.Data.Custom_Name_KeyData = data.Link.Localization_OverrideName;
        }

        if (!string.IsNullOrEmpty(data.Link.RoleKey))
        {
            npc.GetNpcUnitData().RoleKey =  data.Link.RoleKey;
        }

        if (data.Link.Type != ENpcType.None)
        {
            npc.CurrentRecordData.NpcRecord.NpcType = data.Link.Type;
        }

        if (npc.NpcType == ENpcType.Enemey)
        {
            npc.EnterAIState(MOD_Entity_Role.EState.Wait);
            await npc.FreshAlertState();
        }
        // The model is installed last, after the name, key and type overrides are in place.
        npc.Model.Install(npc.BattleRole, npc,false,false, true);
    }
}
