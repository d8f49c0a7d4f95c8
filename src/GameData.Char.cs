/*
 * Holds serializable role data: NPC role data loaded from a sheet, hero data with clue, event and
 * task-chain records, skills, a frame-driven sound throttle, collider and anchor snapshots, and
 * head icon settings. HeroRoleData owns one HeroInfoData, which answers task-chain queries by
 * matching its records against chain configs in BattleHelper.WorldContent. Team state lives in
 * three collections that must change together: TeamMate (active keys), BackupTeamMate (reserve
 * keys) and TeamPosTable (key to slot, with "hero" at 0). AddTeamRole and RemoveTeamRole update
 * all three, re-sort the table, then fire ChangeTeammate buffs and the TeamChange event.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public partial class RoleData : MOD_ES3Data
{
}
// 远端Npc
public class NpcRoleData : RoleData
{
    /// <summary>
    /// Loads the sheet config before running the shared Install with the battle role, so that
    /// Install runs on data already loaded from sheetId.
    /// </summary>
    public async Task Install(int sheetId, BattleRole role)
    {
        this.LoadConfigData(sheetId, true);
        await Install(role);
    }

    public override CharacterData GetConfig()
    {
        return base.GetConfig();
    }
    public override async Task Reload(BattleRole role)
    {
        await base.Reload(role);
    }
}

[LabelText("线索存储数据")]
public class ClueRecord : MOD_ES3Data
{
    public string ClueKey;
}
//线索系统的相关记录都放在这里 
public class HeroInfoData : MOD_ES3Data
{
    [HideInInspector]
    public List<MapRecordValue> EventRecords = new List<MapRecordValue>();
    [HideInInspector]
    public List<ClueRecord> ClueRecords = new List<ClueRecord>();

    [HideInInspector]
    public List<RuleModuleClueRecord> RuleModuleClueDatas = new List<RuleModuleClueRecord>();
    [HideInInspector]
    public List<TaskChainRecord> TaskChainRecords = new List<TaskChainRecord>();

    /// <summary>
    /// Returns the first record whose ChainKey matches, or null when none does; if several records
    /// share a key, only the earliest added is ever returned.
    /// </summary>
    public TaskChainRecord GetTaskChain(string chainKey)
    {
        var tar = TaskChainRecords.Where(o => o.ChainKey == chainKey).ToList();
        if(tar.Count == 0)
        {
            return null;
        }
        return tar.First();
    }

    /// <summary>
    /// A chain with no record counts as not yet active, so only the UnActive query returns true for
    /// it. For example, UnActive on a missing chain gives true, and Completed gives false. Any
    /// state outside the three handled values gives false.
    /// </summary>
    public bool CheckTaskChainState(string chainKey, string nodeKey, TaskChainCheck.ECheckNodeState state)
    {
        var tar = GetTaskChain(chainKey);

        if(tar == null)
        {
            if (state == TaskChainCheck.ECheckNodeState.UnActive)
            {
                return true;
            }           
            return false;
        }

        switch (state)
        {
            case TaskChainCheck.ECheckNodeState.Completed:
                return tar.CheckNodeComplete(nodeKey);
            case TaskChainCheck.ECheckNodeState.Run:
                return tar.CheckNodeRun(nodeKey);
            case TaskChainCheck.ECheckNodeState.UnActive:
                return tar.CheckNodeUnActive(nodeKey);
            default:
                return false;
        }
    }

    /// <summary>
    /// Always appends a new Started-or-other record holding one node, even if a record with the
    /// same ChainKey exists; GetTaskChain would keep returning the older one.
    /// </summary>
    public void AddChain(string chainKey, string nodeKey, ETaskChainStatus state)
    {
        var chain = new TaskChainRecord();
        chain.ChainKey = chainKey;
        chain.ChainStatus = state;
        chain.NodeRecords = new List<TaskNodeRecord>();

        var node = new TaskNodeRecord();
        node.NodeKey = nodeKey;

        chain.NodeRecords.Add(node);
        this.TaskChainRecords.Add(chain);
    }
    /// <summary>
    /// Returns a new list of only the Started chains, in stored order; the records themselves are
    /// shared, not copied.
    /// </summary>
    public List<TaskChainRecord> GetRecords()
    {
        List<TaskChainRecord> targetList = new List<TaskChainRecord>();
         
        for (int i = 0; i < this.TaskChainRecords.Count; i++)
        {
            var chain = TaskChainRecords[i];
            if(chain.ChainStatus == ETaskChainStatus.Started)
            {
                targetList.Add(chain);
            }
        }
        return targetList;
    }

    /// <summary>
    /// For each Started chain, finds its config by ChainKey and takes the first node config that
    /// the record reports as running. A chain adds at most one node; chains with no config or no
    /// running node add nothing.
    /// </summary>
    public List<TaskNodeConfig> GetCurrentNodeConfigs()
    {
        List<TaskNodeConfig> targetList = new List<TaskNodeConfig>();

        for (int i = 0; i < this.TaskChainRecords.Count; i++)
        {
            var record = TaskChainRecords[i];
            //仅需要处理激活情况下的链条任务
            if(record.ChainStatus == ETaskChainStatus.Started)
            {
                var tarChainConfig =  BattleHelper.WorldContent.RecordSign.TaskChainConfigs.Find(o=>o.ChainKey == record.ChainKey);
                if (tarChainConfig != null)
                {
                    var tarNodeConfig = tarChainConfig.Nodes.Find(o => record.CheckNodeRun(o.NodeKey));

                    if(tarNodeConfig != null)
                    {
                        targetList.Add(tarNodeConfig);
                    }
                }
            }
        }
        return targetList;
    }
}

//英雄数据
public class HeroRoleData : RoleData
{
    /// <summary>
    /// Replaced with a fresh instance by Install and ClearRecord, which discards all clue, event
    /// and task-chain history.
    /// </summary>
    public HeroInfoData Info = new HeroInfoData();
    /// <summary>
    /// Read from BattleHelper each time, not from this object's fields: for example, POW 50 and CON
    /// 60 give (50 + 60) * 0.2 = 22.
    /// </summary>
    public float MaxEnergy => (BattleHelper.GetAttrVaule(EHeroAttribute.POW) + BattleHelper.GetAttrVaule(EHeroAttribute.CON)) * 0.2f;
    /// <summary>
    /// Active teammates; AddTeamRole keeps this at two entries or fewer by moving a displaced key
    /// into BackupTeamMate.
    /// </summary>
    public List<string> TeamMate = new List<string>();
    public List<string> BackupTeamMate = new List<string>();
    /// <summary>
    /// Slot of each team member; "hero" is seeded at 0 whenever the table is empty, and each
    /// teammate takes a slot from a displaced member or the next free count.
    /// </summary>
    public Dictionary<string, int> TeamPosTable = new Dictionary<string, int>();
    public List<ItemProcessData> ProcessDatas = new List<ItemProcessData>();
    public List<int> ProcessDataIds = new List<int>();

    public List<string> NotFinishedRuleModule = new List<string>();

    /// <summary>
    /// Kept at zero or above by SetInterludeTimePoint.
    /// </summary>
    public int InterludeTimePoint = 0;

    #region 配置载入
    /// <summary>
    /// Runs the base install first, then resets the clue records and makes sure the hero holds slot
    /// 0.
    /// </summary>
    public override async Task Install(BattleRole role)
    {
        await base.Install(role);
        this.Info = new HeroInfoData();

        if (this.TeamPosTable.Count == 0)
        {
            this.TeamPosTable.Add("hero", 0);
        }
    }

    /// <summary>
    /// Unlike Install, keeps the existing Info records and only reseeds the hero slot if the table
    /// is empty.
    /// </summary>
    public override async Task Reload(BattleRole role)
    {
        await base.Reload(role);

        if (this.TeamPosTable.Count == 0)
        {
            this.TeamPosTable.Add("hero", 0);
        }
    }
    /// <summary>
    /// Re-resolves Career from ProfessionId and builds the career-name key data from the custom
    /// name when only the text is stored. Mythical item ids are reset to 0 unless the PlayerPrefs
    /// key is present.
    /// </summary>
    public void Reassign()
    {
        this.Career = Singleton<ResManager>.Instance.CareerFactory.Find(this.ProfessionId);
        if(Custom_CareerNameKeyData == null && !string.IsNullOrEmpty(Custom_CareerName))
        {
            Custom_CareerNameKeyData = new LocalizationKeyData() { TargetKey = this.Custom_CareerName, InputText = this.Custom_CareerName };
        }

        //重新赋值神话物品
        if (!PlayerPrefs.HasKey("RESET_LIBROLE_MYTHICALDATA"))
        {
            for (int i = 0; i < this.RoleMythicalItemDatas.Count; i++)
            {
                this.RoleMythicalItemDatas[i].MythicalId = 0;
            }
        }
    }
    #endregion
    #region 队友相关
    /// <summary>
    /// Checks active teammates first, then the backup list; either list may be null.
    /// </summary>
    public bool HaveTeammate(string npcKey)
    {
        bool bIn =false;
        if (TeamMate != null)
        {
            bIn = TeamMate.Contains(npcKey);
        }

        if(!bIn && BackupTeamMate != null)
        {
            bIn = BackupTeamMate.Contains(npcKey);
        }
        return bIn;
    }
    /// <summary>
    /// Adds npcKey to the active team, displacing a member into the backup list when two are
    /// already active. With a full team and showTeamFullTip, the player chooses between the active
    /// team and the backup list. A valid replaceKey (active, in the table, not "hero") picks who is
    /// displaced; otherwise the first-listed teammate is. The new member always inherits the
    /// displaced member's slot.
    /// </summary>
    public async Task AddTeamRole(string npcKey, string replaceKey ="", bool isNewAdd = false, bool showTeamFullTip = true)
    {
        if (this.TeamMate == null)
            this.TeamMate = new List<string>();

        // Only the active list is checked, so a key already in the backup list is still added here
        // and also stays in the backup list.
        if (this.TeamMate.Contains(npcKey))
            return;

        if (this.TeamMate.Count == 2)
        {
            if (showTeamFullTip)
            {
                string name = "";
                // The name falls back to an empty string when the NPC or its data cannot be found.
                var tar = BattleHelper.GetTarNpcRole(npcKey);
                if(tar != null)
                {
                    if(tar.Data != null)
                    {
                        name = tar.Data.Name;
                    }
                }
                string key = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("队友入队提示"), name);
                // Waits for the player's choice; the panel's State is read afterwards, so the
                // answer comes from the same panel instance.
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(key, "加入出战队列", "加入随行队列");
                if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
                {
                    // The surviving teammate keeps first place and npcKey takes the replaced key's
                    // slot; for example [A, B] with replaceKey B at slot 2 becomes [A, C] with C
                    // at slot 2, and B moves to backup.
                    if (!string.IsNullOrEmpty(replaceKey) && TeamMate.Contains(replaceKey) && this.TeamPosTable.ContainsKey(replaceKey) && replaceKey != "hero")//需要删除指定的队友
                    {
                        this.TeamMate.Remove(replaceKey);
                        var tarKey = this.TeamMate[0];
                        var pos = this.TeamPosTable[replaceKey];
                        this.TeamMate.Clear();
                        this.TeamMate.Add(tarKey);
                        this.TeamMate.Add(npcKey);
                        this.TeamPosTable.Remove(replaceKey);
                        this.TeamPosTable[npcKey] = pos;
                        AddBackupTeammate(replaceKey);
                    }
                    else
                    {

                        // Without a usable replaceKey the first-listed teammate leaves: [A, B]
                        // with A at slot 1 becomes [B, C], C takes slot 1, and A moves to backup.
                        var delKey = this.TeamMate[0];

                        var reatainKey = this.TeamMate[1];
                        var pos = this.TeamPosTable[delKey];
                        var tarPos = this.TeamPosTable[reatainKey];

                        this.TeamMate.Clear();
                        this.TeamMate.Add(reatainKey);
                        this.TeamMate.Add(npcKey);

                        this.TeamPosTable.Remove(delKey);
                        this.TeamPosTable[npcKey] = pos;

                        AddBackupTeammate(delKey);
                    }
                }
                else//加入替补列队
                {
                    // Declining leaves the active team unchanged, but the TeamChange event below
                    // still fires.
                    AddBackupTeammate(npcKey);
                }
            }else if (!string.IsNullOrEmpty(replaceKey) && TeamMate.Contains(replaceKey) && this.TeamPosTable.ContainsKey(replaceKey) && replaceKey != "hero")//需要删除指定的队友
            {
                this.TeamMate.Remove(replaceKey);
                var tarKey = this.TeamMate[0];
                var pos = this.TeamPosTable[replaceKey];
                this.TeamMate.Clear();
                this.TeamMate.Add(tarKey);
                this.TeamMate.Add(npcKey);
                this.TeamPosTable.Remove(replaceKey);
                this.TeamPosTable[npcKey] = pos;
                AddBackupTeammate(replaceKey);
            }
            else
            {

                var delKey = this.TeamMate[0];

                var reatainKey = this.TeamMate[1];
                var pos = this.TeamPosTable[delKey];
                var tarPos = this.TeamPosTable[reatainKey];

                this.TeamMate.Clear();
                this.TeamMate.Add(reatainKey);
                this.TeamMate.Add(npcKey);

                this.TeamPosTable.Remove(delKey);
                this.TeamPosTable[npcKey] = pos;

                AddBackupTeammate(delKey);
            }
        }
        //当前有一个队友，并且replaceKey也存在，将对方的位置作为自己的位置
        else if(this.TeamMate.Count == 1)
        {
            // With one teammate, a valid replaceKey is swapped out and its slot reused; otherwise
            // npcKey joins at the next slot.
            if (!string.IsNullOrEmpty(replaceKey) && TeamMate.Contains(replaceKey) && this.TeamPosTable.ContainsKey(replaceKey) && replaceKey != "hero")//需要删除指定的队友
            {
                int pos = this.TeamPosTable[replaceKey];
                this.TeamMate.Remove(replaceKey);
                this.TeamMate.Add(npcKey);
                this.TeamPosTable.Remove(replaceKey);
                this.TeamPosTable[npcKey] = pos;
                AddBackupTeammate(replaceKey);
            }else
            {
                this.TeamMate.Add(npcKey);
                // The next slot equals the table size, e.g. {hero:0, A:1} gives the new member
                // slot 2.
                int count = this.TeamPosTable.Count;
                this.TeamPosTable.Add(npcKey, count);
            }
        }
        else
        {
            this.TeamMate.Add(npcKey);
            int count = this.TeamPosTable.Count;
            this.TeamPosTable.Add(npcKey, count);
        }

        // Rebuilds the table ordered by slot so that later enumeration, such as the renumbering in
        // RemoveTeamRole, follows slot order.
        this.TeamPosTable = this.TeamPosTable.OrderBy(o => o.Value).ToDictionary(o => o.Key, o => o.Value);
        if (isNewAdd)
        {
            // Teammate buffs are re-triggered only for a new recruit, while the TeamChange event
            // is raised on every path that gets this far.
            await Role.TriggerBuffs(EBuffTriggerType.ChangeTeammate);
        }
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.TeamChange, Role, this.TeamMate, isNewAdd);
    }

    /// <summary>
    /// 删除队友
    /// </summary>
    /// <param name="npcKey"></param>
    /// <param name="isAutoAddTeam">是否自动将替补队友添加到队伍里</param>
    public async Task RemoveTeamRole(string npcKey, bool isCompleteRemove = true, bool isAutoAddTeam = false)
    {
        // Returns early only when both lists are empty; otherwise the key may be in either list.
        if (this.TeamMate == null || this.TeamMate.Count <= 0)
        {
            if(this.BackupTeamMate == null || this.BackupTeamMate.Count <= 0)
            {
                return;
            }
        }
        // Mythical items the NPC holds that are not locked to it are moved from the NPC to the
        // scene hero.
        var tarRole = BattleHelper.GetTarNpcRole(npcKey);
        if(tarRole != null)
        {
            var items = tarRole.AllItem;
            for (int i = 0; i < items.Count; i++)
            {
                if(!items[i].IsLockedOnNpc)
                {
                    if (items[i].Config != null)
                    {
                        if (items[i].Config.ItemAttrValue != null)
                        {
                            if (items[i].Config.ItemAttrValue.Contains(EItemAttr.Mythical))
                            {
                                await tarRole.Data.RemoveItem(items[i].Id, true);
                                await BattleHelper.SceneHeroInfo.Data.AddItem(items[i].Id, null, true);
                            }
                        }
                    }
                }
            }
        }
        if (this.TeamMate.Contains(npcKey))
        {
            this.TeamMate.Remove(npcKey);
            // With isAutoAddTeam, the first backup teammate is promoted into the removed member's
            // slot.
            if (this.BackupTeamMate != null && this.BackupTeamMate.Count > 0 && isAutoAddTeam)
            {
                string tarKey = this.BackupTeamMate[0];
                this.BackupTeamMate.RemoveAt(0);
                this.TeamMate.Add(tarKey);
                int oldPos = this.TeamPosTable[npcKey];
                this.TeamPosTable.Remove(npcKey);
                this.TeamPosTable.Add(tarKey, oldPos);
            }else if (this.TeamPosTable.ContainsKey(npcKey))
            {
                this.TeamPosTable.Remove(npcKey);
                int count = 0;

                var list = this.TeamPosTable.Keys.ToList();
                for (int i = 0; i < list.Count; i++)
                {
                    var tar = list[i];
                    this.TeamPosTable[tar] = count;
                    count++;
                }
            }

            this.TeamPosTable = this.TeamPosTable.OrderBy(o => o.Value).ToDictionary(o => o.Key, o => o.Value);
            await Role.TriggerBuffs(EBuffTriggerType.ChangeTeammate);
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.TeamChange, Role, this.TeamMate);
        }
        else
        {         
            // A key outside the active team is only dropped from the backup list, with no buffs or
            // TeamChange event raised here.
            RemoveBackupTeammate(npcKey);
        }

        // A full removal fires the NPC's QuitTeam buffs and re-triggers the hero's ChangeTeammate
        // buffs, whichever list the key was in.
        if (isCompleteRemove)
        {
            //队友离开扳机，增加离开相关bff
            if (tarRole != null)
            {
                await tarRole.TriggerBuffs(EBuffTriggerType.QuitTeam);
            }

            //移除所有队友相关的bff
            await Role.TriggerBuffs(EBuffTriggerType.ChangeTeammate);
        }        
    }

    /// <summary>
    /// Creates the list when needed and ignores keys already present, so the backup list never
    /// holds duplicates added through here.
    /// </summary>
    public void AddBackupTeammate(string npcKey)
    {
        if(this.BackupTeamMate == null)
        {
            this.BackupTeamMate = new List<string>();
        }

        if (!this.BackupTeamMate.Contains(npcKey))
        {
            this.BackupTeamMate.Add(npcKey);
        }
    }

    public void RemoveBackupTeammate(string npcKey)
    {
        if(this.BackupTeamMate != null && BackupTeamMate.Count > 0)
        {
            if (this.BackupTeamMate.Contains(npcKey))
            {
                this.BackupTeamMate.Remove(npcKey);
            }
        }   
    }
    /// <summary>
    /// Leaves only "hero" at slot 0. Unlike the async team methods, the buff trigger and TeamChange
    /// event are started without being awaited.
    /// </summary>
    public void ClearTeammate()
    {
        if(this.TeamMate != null)
        {
            this.TeamMate.Clear();
        }
        if (this.BackupTeamMate != null)
        {
            this.BackupTeamMate.Clear();
        }
        if (this.TeamPosTable != null)
        {
            this.TeamPosTable.Clear();
            if (this.TeamPosTable.Count == 0)
            {
                this.TeamPosTable.Add("hero", 0);
            }
        }
        if (Role != null)
        {
            Role.TriggerBuffs(EBuffTriggerType.ChangeTeammate);
        }
        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.TeamChange, Role, this.TeamMate);
    }
    #endregion 

    public void ClearRecord()
    {
        Info = new HeroInfoData();
    }
    /// <summary>
    /// Resets the hero in order: items, career clue triggers, currencies, buffs, every team role's
    /// clue triggers, trait listeners, team, records, then the library key.
    /// </summary>
    public async Task ClearData()
    {
        await ClearAllItem();
        ClearAllCareerGetCuleTriggerRecord();

        Parts = 0;
        Bullet = 0;
        MoonLightStone = 0;

        await ClearAllBuff();

        var tarRoles = BattleHelper.GetAllTeamRoleList();
        tarRoles.ForEach(o =>
        {
            if(o != null)
            {
                if(o.Data != null)
                {
                    o.Data.ClearAllCareerGetCuleTriggerRecord();
                }
            }
        });
        if (Traits!= null)
        {
            Traits.ForEach(o => 
            { 
                o.ClearAllListener();
            });
        }
        ClearTeammate();
        ClearRecord();
        RoleLibraryKey = "";
    }

    //增加或减少=时间锚点
    //第一个参数支持增加（正数）和减少（负数）；
    //第二个参数用来表示是否有第一个参数设置时间锚点（true=SetTarValue为直接设置）
    public void SetInterludeTimePoint(int changeValue, bool SetTarValue = false)
    {
        if ( SetTarValue)
        {
            InterludeTimePoint = changeValue;
        }
        else
        {
            InterludeTimePoint = InterludeTimePoint + changeValue;
        }

        if (InterludeTimePoint <= 0)
            InterludeTimePoint = 0;
    }
}
// 技能数据
public class RoleSkill : MOD_ES3Data
{
    public GamePlayEvent.EExploreSkill SkillType;

    public DiceVariableData SkillValue = new DiceVariableData();

    public bool IsProSkill;
    /// <summary>
    /// Both texts are looked up from SkillType on each access rather than stored.
    /// </summary>
    public LocalizationKeyData Name => BattleHelper.GetLocalizationKeyData(SkillType);
    public LocalizationKeyData Des => BattleHelper.GetDes(SkillType);
}

public class MapModel : MonoBehaviour
{
    public Transform Rot;
    public Transform Shadow;

    /// <summary>
    /// Finds children named "Rot" and "Shadow" at start, replacing any inspector values; a missing
    /// child leaves the field null.
    /// </summary>
    private void Start()
    {
        Rot = transform.Find("Rot");
        Shadow = transform.Find("Shadow");
    }
}

public class PartnerRoleData : HeroRoleData
{
    public int PartnerId;
    /// <summary>
    /// Stores the config id in PartnerId, so GetConfig resolves it through the partner factory
    /// instead of the base lookup.
    /// </summary>
    public override int ConfigId { get => PartnerId; set => PartnerId = value; }

    public override CharacterData GetConfig()
    {
        return Singleton<ResManager>.Instance.PartnerFactory.Find(ConfigId);
    }
}

[LabelText("音效播放")]
public class SoundPlayData : MOD_ES3Data
{
    [LabelText("最小间隔")]
    public float IntervalTime;
    public AudioClipData AudioData;

    private float _cacheTime;
    private uint _lastHandler;

    /// <summary>
    /// Called once per frame. The timer grows by deltaTime and plays the clip once it reaches
    /// IntervalTime, keeping the overflow: with 0.5 and a timer of 0.52 it plays and keeps 0.02.
    /// </summary>
    public void Run()
    {
        if (_cacheTime >= IntervalTime)
        {
            // The player hands back a handle through the callback, which Rest uses to stop the
            // last sound.
            PrefabSingleton<AudioManager>.Instance.PlaySound(AudioData, false, null, (o)=> { _lastHandler = o; });

            _cacheTime %= IntervalTime;
        }

        _cacheTime += Time.deltaTime;
    }

    /// <summary>
    /// Setting the timer to IntervalTime makes the next Run play at once; a handle of 0 means
    /// nothing to stop.
    /// </summary>
    public void Rest()
    {
        _cacheTime = IntervalTime;
        if (_lastHandler != 0)
        {
            PrefabSingleton<AudioManager>.Instance.StopSound(_lastHandler);
        }
        _lastHandler = 0;
    }
}

public class HangingPointData : MOD_ES3Data
{
    [LabelText("头顶点位置")]
    public Vector3 HeadPos;
    [LabelText("中心点位置")]
    public Vector3 CenterPos;
    [LabelText("脚底点位置")]
    public Vector3 BasePos;
    [LabelText("碰撞中心")]
    public Vector3 Col_Center;
    [LabelText("碰撞大小")]
    public Vector3 Col_Size;
    [LabelText("阴影位置")]
    public Vector3 Shadow_Pos;
    [LabelText("阴影大小")]
    public Vector3 Shadow_Size;
    public bool ExtendPointActive;

    [Button("存储信息")]
    public void SaveInfo(RoleModel role)
    {
        if (role.Trans_Head != null)
        {
            HeadPos = role.Trans_Head.transform.localPosition;
        }
        if (role.Trans_Center != null)
        {
            CenterPos = role.Trans_Center.transform.localPosition;
        }
        if (role.Trans_Base != null)
        {
            BasePos = role.Trans_Base.transform.localPosition;
        }
        if (role.Collider != null)
        {
            Col_Center = role.Collider.center;
            Col_Size = role.Collider.size;
        }
        if (role.ShadowSprite != null)
        {
            Shadow_Pos = role.ShadowSprite.transform.localPosition;
            Shadow_Size = role.ShadowSprite.transform.localScale;
        }
        if (role.ExtendPoint != null)
        {
            ExtendPointActive = role.ExtendPoint.gameObject.activeInHierarchy;
        }
    }

    [Button("读取信息")]
    public void LoadInfo(RoleModel role)
    {
        role.Collider.center = Col_Center;
        role.Collider.size = Col_Size;
        role.ShadowSprite.transform.localPosition = Shadow_Pos;
        role.ShadowSprite.transform.localScale = Shadow_Size;

        role.Trans_Head.localPosition = HeadPos;
        role.Trans_Center.localPosition = CenterPos;
        role.Trans_Base.localPosition = BasePos;
        if (role.ExtendPoint != null)
        {
            role.ExtendPoint.gameObject.SetActive(ExtendPointActive);
        }
    }

    [LabelText("响应动画")]
    [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
    public List<string> AnimKeys = new List<string>();
}

[LabelText("头像配置")]
public class HeadIconData : MOD_ES3Data
{
    /// <summary>
    /// Default plus nine numbered variant expressions.
    /// </summary>
    public enum EExpression
    {
        [LabelText("默认")]
        Default,
        [LabelText("差分-1")]
        Diff_01,
        [LabelText("差分-2")]
        Diff_02,
        [LabelText("差分-3")]
        Diff_03,
        [LabelText("差分-4")]
        Diff_04,
        [LabelText("差分-5")]
        Diff_05,
        [LabelText("差分-6")]
        Diff_06,
        [LabelText("差分-7")]
        Diff_07,
        [LabelText("差分-8")]
        Diff_08,
        [LabelText("差分-9")]
        Diff_09
    }

    [LabelText("头像类型")]
    public EExpression Type;
    [LabelText("位置偏移")]
    public Vector2 Offset;
    /// <summary>
    /// The ShowIf expression is always false, so this sprite never appears in the inspector.
    /// </summary>
    [ShowIf("@false")]
    public Sprite Icon;
    [LabelText("匹配关键字")]
    public List<string> MatchParames = new List<string>();

    /// <summary>
    /// Starts as a HeadIcon texture reference.
    /// </summary>
    [LabelText("头像资源图")]
    public TextureResourceReference IconResference = new TextureResourceReference()
    {
        ReferenceType = ETextureReferenceType.HeadIcon,
    };
}
