/*
 * Runtime debug panel for battle and exploration. Awake registers this instance as the shared
 * DebugPanel instance, keeps it across scene loads and finds its child UI by fixed hierarchy
 * paths. Init then registers a long list of buttons through CreatDataSetElement, and each callback
 * receives the text typed for that entry and acts on hero, team, room, fight or hall data reached
 * through BattleHelper and the singletons. A text-parse view turns typed script into a
 * TextParserOption, lists the labels of its parsed lines from one prefab pool, and can run them on
 * the map hero; a record view lists the scene hero's event record keys from a second pool. Update
 * counts frames for the FPS text and hides the panel while no CreatorProjectManager instance
 * exists.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using MOD;

public class BattleDebugPanel : DebugPanel
{
    /// <summary>
    /// Root for the path lookups in Awake; it must contain "Panel", "Panel/Top", "Panel/Scroll
    /// View", "Panel/ScrollView_Record" and "Button", otherwise the matching fields stay null and
    /// the view methods that toggle them throw NullReferenceException.
    /// </summary>
    public Canvas DebugCanvas;
    
    /// <summary>
    /// 文本解析界面
    /// </summary>
    public Transform TextComParseTrs;

    /// <summary>
    /// Holds the script parsed by OnClickParseText until CloseParseView sets it to null;
    /// OnClickRunParse runs only what is stored here, so text edited after parsing has no effect
    /// until Parse is clicked again.
    /// </summary>
    [ShowInInspector]public GamePlayEvent.TextParserOption ParseOption;
    
    /// <summary>
    /// Pool for the rows that show parsed line labels; Awake only fetches it when TextComParseTrs
    /// is set, so every parse-view method depends on that field being assigned.
    /// </summary>
    [HideInInspector] public FastPrefabPool ComListPool;

    /// <summary>
    /// These references are assigned in Awake by path lookup, which overwrites anything set on them
    /// in the Inspector.
    /// </summary>
    [HideInInspector] public InputField TextComInput;
    [HideInInspector] public Transform TestComScrollView;
    [HideInInspector] public Transform OldBtn;
    [HideInInspector] public Transform TestComPanel;
    [HideInInspector] public Transform TestComTop;
    [HideInInspector] public Button ParseBtn;
    [HideInInspector] public Button RunParseBtn;
    [HideInInspector] public Button CloseParseViewBtn;

    /// <summary>
    /// 记录界面
    /// </summary>
    [HideInInspector] public FastPrefabPool RecordPool;
    [HideInInspector] public Transform RecordView;
    [HideInInspector] public Button CloseRecordBtn;
    /// <summary>
    /// Rows currently taken from ComListPool; ClearComList hands each back to that pool and empties
    /// the list, so only rows allocated from ComListPool may be added here.
    /// </summary>
    [HideInInspector] public List<Transform> _comList = new List<Transform>();
    /// <summary>
    /// Rows taken from RecordPool for the record view, returned by ClearRecord under the same rule
    /// as _comList.
    /// </summary>
    [HideInInspector] public List<Transform> _recordList = new List<Transform>();

    /// <summary>
    /// 显示帧率的条
    /// </summary>
    public Text Text_Fps;
    /// <summary>
    /// Length in seconds of the window CalFPS averages over; the FPS text is rewritten once per
    /// window.
    /// </summary>
    public float ShowTime = 1.0f;
    /// <summary>
    /// Frames counted in the current FPS window, reset to zero each time the text is written.
    /// </summary>
    private int _fpscount = 0;
    /// <summary>
    /// Seconds accumulated in the current FPS window, reset together with _fpscount.
    /// </summary>
    private float _fpsDeltaTime = 0;

    public void Awake()
    {
        // Registering first lets the static helpers GetPanelObj and DestoryDebugPanel reach this
        // object through _instance.
        DebugPanel._instance = this;
        DontDestroyOnLoad(gameObject);
        
        TestComScrollView = DebugCanvas.transform.Find("Panel/Scroll View");
        TestComTop = DebugCanvas.transform.Find("Panel/Top");
        TestComPanel = DebugCanvas.transform.Find("Panel");
        // RecordPool is found under this object's own transform, not under the canvas, and is
        // needed by ShowHeroRecord and ClearRecord.
        RecordPool = transform.Find("Pool_RecordEle").GetComponent<FastPrefabPool>();
        OldBtn = DebugCanvas.transform.Find("Button");
        RecordView = DebugCanvas.transform.Find("Panel/ScrollView_Record");

        // The parse-view controls and their click listeners are wired only when a parse root is
        // assigned; without it OpenParseView and the parse handlers have nothing to act on.
        if (TextComParseTrs != null)
        {
            ComListPool = transform.Find("Pool_ComBtn").GetComponent<FastPrefabPool>();
            TextComInput = TextComParseTrs.Find("InputField_ComInput").GetComponent<InputField>();
            ParseBtn = TextComParseTrs.Find("Trans_TextParseRoot/Button_TextPare").GetComponent<Button>();
            RunParseBtn = TextComParseTrs.Find("Trans_RunParseRoot/Button_TextRun").GetComponent<Button>();
            CloseParseViewBtn = TextComParseTrs.Find("Trans_CloseRoot").GetComponent<Button>();
            ParseBtn.onClick.AddListener(OnClickParseText);
            RunParseBtn.onClick.AddListener(OnClickRunParse);
            CloseParseViewBtn.onClick.AddListener(CloseParseView);
        }
    }

    public static string GetStack()
    {
        // StackTrace() starts at the current method, so the returned text includes the GetStack
        // frame at the top, followed by its callers.
        StackTrace st = new StackTrace();
        return st.ToString();
    }
    
    public static void CreateDebugPanel()
    {
        // Loads the prefab from Resources at Debug/TestDataView and instantiates it; if the
        // resource is missing, the call does nothing.
        var debug = Resources.Load<GameObject>("Debug/TestDataView");
        if (debug != null)
            Instantiate(debug);
    }


    public static GameObject GetPanelObj()
    {
        // Returns null when no instance is registered or when the DebugCanvas/Panel path is absent
        // under it.
        if (DebugPanel.HasInstance)
        {
            var trans = _instance.transform.Find("DebugCanvas/Panel");
            if (trans != null)
            {
                return trans.gameObject;
            }
        }

        return null;
    }

    public static void DestoryDebugPanel()
    {
        // Reads _instance without a HasInstance check, so this must only be called after a panel
        // has been created.
        Destroy(_instance.gameObject);
    }

    public async void Test(string o)
    {
        // The typed text is passed as the change value unparsed, e.g. "100" adds 100 to the scene
        // hero's gold.
        await BattleHelper.SceneHeroData.ChangeAttr(true,
            new MOD.ChangeAttrData(ERoleExtraAttribute.Gold, o.ToString(), false), "", true, true);
    }

    /// <summary>
    /// 手动结算模组记录
    /// </summary>
    /// <returns></returns>
    public async void ModuleClear(string str)
    {
        // Nodes are handled one at a time, each awaited before the next starts. The argument is
        // split on '_': the part after the first underscore goes in as the third argument and the
        // part before it as the fourth, e.g. "a_b" passes "b" then "a". A string with no
        // underscore gives a one-element array, so index 1 throws IndexOutOfRangeException. Any
        // occurrence of "death" in the string sets the death flag.
        List<MOD_Entity_Node> nodeList = BattleHelper.World.Content.GetAllNode();
        for(var i = 0; i < nodeList.Count; i++)
        {
            bool isDeath = false;
            if (str.Contains("death"))
                isDeath = true;
            await BattleHelper.OnTriggerModuleClear(nodeList[i], isDeath, str.Split('_')[1], str.Split('_')[0]);
        }
    }

    public override void Init()
    {
        // Each call registers one entry: a label, a default or hint text, and a callback that
        // receives the typed text. Callbacks that use int.Parse throw FormatException on
        // non-numeric input.
        CreatDataSetElement("切换到文本解析模式", "", DebugDataSetElement.InputType.Button, async o =>
        {
            OpenParseView();
        });
        CreatDataSetElement("查看玩家记录数据", "", DebugDataSetElement.InputType.Button, async o =>
        {
            ShowHeroRecord();
        });
        CreatDataSetElement("任务测试", "", DebugDataSetElement.InputType.Button, async o =>
        {
            await TestTask(o);
        });
        CreatDataSetElement("清空任务测试", "", DebugDataSetElement.InputType.Button, async o =>
        {
            await ClearTask(o);
        });
        CreatDataSetElement("添加所有继承特质", "", DebugDataSetElement.InputType.Button, async o =>
        {
            AddTrait(o);
        });
        CreatDataSetElement("添加所有继承特质", "", DebugDataSetElement.InputType.Button, async o =>
        {
            AddTrait(o);
        });
        CreatDataSetElement("修改时空点数", "2000", DebugDataSetElement.InputType.Button, o =>
        {
            int point = int.Parse(o);
            // The parsed number goes straight to the hall's space-point change; the entry is
            // prefilled with 2000.
            Singleton<HallWorld>.Instance.ChangeSpacePoint(point);
        });
        CreatDataSetElement("增加当前角色时空点数", "10", DebugDataSetElement.InputType.Button, o =>
        {
            var panel = PrefabSingleton<UIInterludePanel>.Instance;
            // Acts only when the interlude panel is open and has a selected role with data. The
            // typed text is ignored: the role always gets interlude time point 10 and 1000 gold,
            // and UpdataRoleInfo refreshes the panel so the change shows.
            if (!panel.IsOpen || panel.CurRoleEle == null || panel.CurRoleEle.ElementData == null)
            {
                return;
            }

            panel.CurRoleEle.ElementData.SetInterludeTimePoint(10, false);
            panel.CurRoleEle.ElementData.Gold += 1000f;
            panel.UpdataRoleInfo(panel.CurRoleEle.ElementData);
        });
        CreatDataSetElement("添加神话物品", "1", DebugDataSetElement.InputType.Button, o =>
        {
            Singleton<HallWorld>.Instance.AddMythicalItem(int.Parse(o), false);
        });
        CreatDataSetElement("增加金钱", "100", DebugDataSetElement.InputType.Button, async o =>
        {
            await BattleHelper.SceneHeroData.ChangeAttr(true,
                new MOD.ChangeAttrData(ERoleExtraAttribute.Gold, o.ToString(), false), "", true, true);
        });
        CreatDataSetElement("增加星石", "10", DebugDataSetElement.InputType.Button, async o =>
        {
            await BattleHelper.SceneHeroData.ChangeAttr(true,
                new MOD.ChangeAttrData(ERoleExtraAttribute.MoonLightStone, o.ToString(), false), "", true, true);
        });
        CreatDataSetElement("修改体质", "100", DebugDataSetElement.InputType.Button, async o =>
        {
            // Battle data is used in battle and scene data otherwise. Max HP is read only after
            // the CON change has been awaited, so the heal uses a value that already includes any
            // effect that change has on it.
            RoleData changeData = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            await changeData.ChangeAttr(true, new MOD.ChangeAttrData(EHeroAttribute.CON, o, false), "", true, true);
            await changeData.Role.RecoverSelf(changeData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp),
                false, null);
        });
        CreatDataSetElement("增加线索", "", DebugDataSetElement.InputType.Button, o =>
        {
            // The typed text is used directly as the clue key.
            new GamePlayEvent.Record.SetClueStateOption()
            {
                SetMultiple = false,
                ClueKey = o,
            }.Run(BattleHelper.MapHero);
        });
        CreatDataSetElement("规则模组-增加线索", "", DebugDataSetElement.InputType.Button, o =>
        {
            new GamePlayEvent.Record.RuleModuleClueOption()
            {
                ConfigKey = o,
                State = MOD.EModuleProgressEventState.On,
            }.Run(BattleHelper.MapHero);
        });
        CreatDataSetElement("切换房间", "0", DebugDataSetElement.InputType.Button, o =>
        {
            int index = int.Parse(o);
            // Only indexes below the room count are used; the hero enters that room at its
            // InitPos.
            if (index < BattleHelper.WorldContent.Rooms.Count)
            {
                var room = BattleHelper.WorldContent.Rooms[index];
                BattleHelper.MapHero.EnterRoom(room, room.InitPos, true);
            }
        });
        CreatDataSetElement("增加特质", "0", DebugDataSetElement.InputType.Button, o =>
        {
            RoleData roleData = null;
            // When the interlude panel is open, the selected role is the target. If its data has
            // no role object yet, a BattlePlayerRole is created, bound to the data, installed and
            // stored back, so TraitHelper has a role to work on. Otherwise the battle hero is used
            // in battle and the scene hero outside it.
            if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen)
            {
                roleData = PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData;
                if (roleData.Role == null)
                {
                    BattlePlayerRole role = new BattlePlayerRole();
                    role.Data = roleData;
                    role.Install(false);
                    roleData.Role = role;
                }

                // The interlude path passes false for the first two flags, while the hero path
                // below passes true for both.
                TraitHelper.AddTrait(roleData.Role, int.Parse(o), false, false, false, false);
                return;
            }

            roleData = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            TraitHelper.AddTrait(roleData.Role, int.Parse(o), true, true, false, false);
        });
        CreatDataSetElement("移除特质", "0", DebugDataSetElement.InputType.Button, o =>
        {
            RoleData roleData = null;
            if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen)
            {
                roleData = PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData;
                if (roleData.Role == null)
                {
                    BattlePlayerRole role = new BattlePlayerRole();
                    role.Data = roleData;
                    role.Install(false);
                    roleData.Role = role;
                }

                TraitHelper.RemoveTrait(roleData.Role, int.Parse(o));
                return;
            }

            roleData = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            TraitHelper.RemoveTrait(roleData.Role, int.Parse(o));
        });
        CreatDataSetElement("增加沉睡特质", "0", DebugDataSetElement.InputType.Button, o =>
        {
            RoleData roleData = null;
            if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen)
            {
                roleData = PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData;
                if (roleData.Role == null)
                {
                    BattlePlayerRole role = new BattlePlayerRole();
                    role.Data = roleData;
                    role.Install(false);
                    roleData.Role = role;
                }

                // Same flow as adding a trait, except the third flag is true on both paths.
                TraitHelper.AddTrait(roleData.Role, int.Parse(o), false, false, true, false);
                return;
            }

            roleData = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            TraitHelper.AddTrait(roleData.Role, int.Parse(o), true, true, true, false);
        });
        CreatDataSetElement("切换特质状态", "分号分隔，左为特质id，右为状态，0-沉睡，1-苏醒", DebugDataSetElement.InputType.Button, o =>
        {
            // Input is "id;state", e.g. "12;0" sleeps trait 12 and "12;1" wakes it. Input without
            // exactly one semicolon is ignored, and a state other than 0 or 1 falls through the
            // switch and does nothing.
            var args = o.Split(';');
            if (args.Length != 2)
            {
                return;
            }

            int traitId = int.Parse(args[0]);
            int state = int.Parse(args[1]);
            RoleData roleData = null;
            if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen)
            {
                roleData = PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData;
                if (roleData.Role == null)
                {
                    BattlePlayerRole role = new BattlePlayerRole();
                    role.Data = roleData;
                    role.Install(false);
                    roleData.Role = role;
                }
            }
            else
            {
                roleData = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            }

            switch (state)
            {
                case 0:
                    TraitHelper.SleepTrait(roleData.Role, traitId);
                    break;
                case 1:
                    TraitHelper.WakeTrait(roleData.Role, traitId);
                    break;
            }
        });
        CreatDataSetElement("改变属性", "", DebugDataSetElement.InputType.Button, o =>
        {
            // Input is "attrId|value", e.g. "5|10". Both parts must parse as integers or nothing
            // happens. Ids below 100 are cast to EHeroAttribute and the rest to
            // ERoleExtraAttribute, and the value is passed on as text. ChangeAttr is not awaited
            // here.
            var args = o.Split('|');
            if (args.Length != 2)
            {
                return;
            }

            RoleData roleData = null;
            if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen)
            {
                roleData = PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData;
            }
            else
            {
                roleData = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            }

            if (int.TryParse(args[0], out int attrId) && int.TryParse(args[1], out _))
            {
                if (attrId < 100)
                {
                    roleData.ChangeAttr(true, new MOD.ChangeAttrData((EHeroAttribute)attrId, args[1], false), "",
                        true, true);
                    return;
                }

                roleData.ChangeAttr(true, new MOD.ChangeAttrData((ERoleExtraAttribute)attrId, args[1], false), "",
                    true, true);
            }
        });
        CreatDataSetElement("改变技能", "", DebugDataSetElement.InputType.Button, o =>
        {
            var args = o.Split('|');
            // Input is "skillId|value"; both parts must be integers. The id is cast to
            // EExploreSkill and applied to battle data in battle, scene data otherwise.
            if (args.Length == 2 && int.TryParse(args[0], out int skillId) && int.TryParse(args[1], out _))
            {
                var changeData = new MOD.ChangeAttrData((GamePlayEvent.EExploreSkill)skillId, args[1], false);
                if (BattleHelper.IsInBattle)
                {
                    BattleHelper.BattleHeroData.ChangeAttr(true, changeData, "", true, true);
                    return;
                }

                BattleHelper.SceneHeroData.ChangeAttr(true, changeData, "", true, true);
            }
        });
        CreatDataSetElement("战斗测试 ;分割怪物名字", "314", DebugDataSetElement.InputType.Button, o =>
        {
            // Semicolon-separated NPC ids, e.g. "314" or "314;315"; see EnterFightTest.
            EnterFightTest(o);
        });
        CreatDataSetElement("单体怪物战斗测试 ;后填写场地标识", "2005;神之血战斗", DebugDataSetElement.InputType.Button, o =>
        {
            EnterFightTestSingle(o);
        });
        CreatDataSetElement("SanCheck", "1D3", DebugDataSetElement.InputType.Button, o =>
        {
            // The same dice text serves as both success and failure value, e.g. "1D3" makes both
            // outcomes use it.
            new GamePlayEvent.SanCheckOption()
            {
                SuccessValue = o,
                FailValue = o,
            }.Run(BattleHelper.MapHero);
        });
        CreatDataSetElement("死亡", "1", DebugDataSetElement.InputType.Button, o =>
        {
            // The typed text is ignored; the scene hero is always set to Death.
            BattleHelper.SceneHeroInfo.SetLiftState(ELifeState.Death, false, true);
        });
        CreatDataSetElement("队友死亡", "1", DebugDataSetElement.InputType.Button, o =>
        {
            // Marks the team member at the typed index dead and sets its HP to 0, but only when
            // that member is not the hero; an index that points at the hero, or past the list,
            // changes nothing.
            int index = int.Parse(o);
            List<BattleRole> team = BattleHelper.GetHeroTeamRoleList();
            for (int i = 0; i < team.Count; i++)
            {
                if (!team[i].IsHero && i == index)
                {
                    team[i].Data.LifeState = ELifeState.Death;
                    team[i].Data.Hp.Assign(0);
                }
            }
        });
        CreatDataSetElement("增加道具", "11", DebugDataSetElement.InputType.Button, o =>
        {
            // Ids are separated by semicolons, e.g. "11;12" adds both items in order; every part
            // must parse as an integer.
            var itemIds = o.Split(';');
            for (int i = 0; i < itemIds.Length; i++)
            {
                BattleHelper.Record.HeroRole.Data.AddItem(int.Parse(itemIds[i]), null, true, true, true, true);
            }
        });
        CreatDataSetElement("添加Buff", "101", DebugDataSetElement.InputType.Button, o =>
        {
            // There are two forms. "configId;buffId" buffs every living role with that config id:
            // allies and current-wave enemies in battle, team members otherwise. A single number
            // buffs the selected interlude role, or else the scene hero. Each target is both
            // source and receiver of its buff. Input with three or more parts falls to the single
            // form, where int.Parse throws.
            var args = o.Split(';');
            if (args.Length == 2)
            {
                int configId = int.Parse(args[0]);
                int buffId = int.Parse(args[1]);
                if (BattleHelper.IsInBattle)
                {
                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                    {
                        var ally = BattleHelper.FightContent.Allies[i];
                        if (!ally.IsDeath && ally.Data.ConfigId == configId)
                        {
                            BuffHelper.AddBuff(ally, ally, buffId, true, null);
                        }
                    }

                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                    {
                        var enemy = BattleHelper.FightContent.CurWaveEnemies[i];
                        if (!enemy.IsDeath && enemy.Data.ConfigId == configId)
                        {
                            BuffHelper.AddBuff(enemy, enemy, buffId, true, null);
                        }
                    }

                    return;
                }

                List<BattleRole> team = BattleHelper.GetHeroTeamRoleList();
                for (int i = 0; i < team.Count; i++)
                {
                    var member = team[i];
                    if (member.Data != null && !member.IsDeath && member.Data.ConfigId == configId)
                    {
                        BuffHelper.AddBuff(member, member, buffId, true, null);
                    }
                }

                return;
            }

            int singleBuffId = int.Parse(o);
            if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen)
            {
                RoleData roleData = PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData;
                BuffHelper.AddBuff(roleData.Role, roleData.Role, singleBuffId, true, null);
                return;
            }

            BuffHelper.AddBuff(BattleHelper.SceneHeroInfo, BattleHelper.SceneHeroInfo, singleBuffId, true, null);
        });
        CreatDataSetElement("移除Buff", "101", DebugDataSetElement.InputType.Button, o =>
        {
            // Mirrors the add-buff entry, except that the two-part form acts only in battle and
            // does nothing outside it.
            var args = o.Split(';');
            if (args.Length == 2)
            {
                int configId = int.Parse(args[0]);
                int buffId = int.Parse(args[1]);
                if (BattleHelper.IsInBattle)
                {
                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                    {
                        var ally = BattleHelper.FightContent.Allies[i];
                        if (!ally.IsDeath && ally.Data.ConfigId == configId)
                        {
                            BuffHelper.RemoveBuff(ally, buffId, true, null);
                        }
                    }

                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                    {
                        var enemy = BattleHelper.FightContent.CurWaveEnemies[i];
                        if (!enemy.IsDeath && enemy.Data.ConfigId == configId)
                        {
                            BuffHelper.RemoveBuff(enemy, buffId, true, null);
                        }
                    }
                }
            }
            else
            {
                int singleBuffId = int.Parse(o);
                if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen)
                {
                    BuffHelper.RemoveBuff(PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData.Role,
                        singleBuffId, true, null);
                    return;
                }

                BuffHelper.RemoveBuff(BattleHelper.SceneHeroInfo, singleBuffId, true, null);
            }
        });
        CreatDataSetElement("增加队伍成员", "", DebugDataSetElement.InputType.Button, o =>
        {
            // The typed text is passed as the team role argument, with an empty second argument.
            BattleHelper.SceneHeroData.AddTeamRole(o, "", true, true);
        });
        CreatDataSetElement("重置当前房间", "", DebugDataSetElement.InputType.Button, o =>
        {
            // Resets the currently active room; the typed text is ignored.
            BattleHelper.WorldContent.CurrentActiveRoom.RestMap();
        });
        CreatDataSetElement("进入房间", "1", DebugDataSetElement.InputType.Button, o =>
        {
            // Unlike the room-switch entry above, there is no range check, and the hero is placed
            // at Vector3.zero with the flag false instead of at the room's InitPos.
            BattleRoom room = BattleHelper.WorldContent.Rooms[int.Parse(o)];
            BattleHelper.MapHero.EnterRoom(room, Vector3.zero, false);
        });
        CreatDataSetElement("切换房间分支", "1", DebugDataSetElement.InputType.Button, o =>
        {
            // The branch is switched before TriggerBranchEvent is called, so the trigger runs
            // against the branch just selected.
            BattleHelper.WorldContent.CurrentActiveRoom.SwitchBranch(int.Parse(o));
            BattleHelper.WorldContent.CurrentActiveRoom.TriggerBranchEvent(false);
        });
        CreatDataSetElement("设置全局记录", "", DebugDataSetElement.InputType.Button, o =>
        {
            _SaveKey(o);
        });
        CreatDataSetElement("战斗胜利", "", DebugDataSetElement.InputType.Button, o =>
        {
            // Sets the result and the over flag directly and marks every enemy in AllEnemies dead
            // through its data only, without calling SetLiftState.
            BattleHelper.FightContent.CurrentResult = EFightResult.HeroWin;
            BattleHelper.FightContent.IsFightOver = true;
            for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
            {
                BattleHelper.FightContent.AllEnemies[i].Data.LifeState = ELifeState.Death;
            }
        });
        CreatDataSetElement("战斗失败", "", DebugDataSetElement.InputType.Button, o =>
        {
            // The result and over flag are set before the hero's life state changes; SetLiftState
            // is not awaited.
            BattleHelper.FightContent.CurrentResult = EFightResult.EnemeyWin;
            BattleHelper.FightContent.IsFightOver = true;
            BattleHelper.FightContent.Hero.SetLiftState(ELifeState.Death, false, true);
        });
        CreatDataSetElement("Roll点结果修改", "4", DebugDataSetElement.InputType.Button, o =>
        {
            // Codes 0 to 3 set CurrentResult from great success down to great failure. Codes 4 and
            // 5 set IsCombatVec to true or false and leave CurrentResult unchanged. Any other text
            // acts like 0. UpdateCheckResult runs in every case, so the panel shows the change.
            var dicePanel = PrefabSingleton<UIDicePanel>.Instance;
            switch (o)
            {
                case "0":
                    dicePanel.CurrentResult = EDiceResult.GreatSuccess;
                    GameHelper.MyDebug("大成功结果修改", 3);
                    break;
                case "1":
                    dicePanel.CurrentResult = EDiceResult.Success;
                    GameHelper.MyDebug("成功结果修改", 3);
                    break;
                case "2":
                    dicePanel.CurrentResult = EDiceResult.Fail;
                    GameHelper.MyDebug("失败结果修改", 3);
                    break;
                case "3":
                    dicePanel.CurrentResult = EDiceResult.GreatFail;
                    GameHelper.MyDebug("大失败结果修改", 3);
                    break;
                case "4":
                    dicePanel.IsCombatVec = true;
                    GameHelper.MyDebug("对抗成功结果修改", 3);
                    break;
                case "5":
                    dicePanel.IsCombatVec = false;
                    GameHelper.MyDebug("对抗失败修改", 3);
                    break;
                default:
                    dicePanel.CurrentResult = EDiceResult.GreatSuccess;
                    GameHelper.MyDebug("大成功结果修改", 3);
                    break;
            }

            dicePanel.UpdateCheckResult();
        });
        CreatDataSetElement("添加队友", "莎夜", DebugDataSetElement.InputType.Button, o =>
        {
            BattleHelper.SceneHeroData.AddTeamRole(o, "", true, true);
        });
        CreatDataSetElement("清理所有队友", "1", DebugDataSetElement.InputType.Button, o =>
        {
            BattleHelper.SceneHeroData.ClearTeammate();
        });
        CreatDataSetElement("增加法术", "1", DebugDataSetElement.InputType.Button, o =>
        {
            // The parsed id is added with the fixed second argument "9999".
            BattleHelper.SceneHeroInfo.AddMagicSkill(int.Parse(o), "9999");
        });
        CreatDataSetElement("改变战斗内友方骰子", "0-重置,1-成功,2-困难成功,3-大成功,4-失败,5-大失败", DebugDataSetElement.InputType.Button, o =>
        {
            ChangeAllyDiceResult(int.Parse(o));
        });
        CreatDataSetElement("改变战斗内敌方骰子", "0-重置,1-成功,2-困难成功,3-大成功,4-失败,5-大失败", DebugDataSetElement.InputType.Button, o =>
        {
            ChangeEnemyDiceResult(int.Parse(o));
        });
        CreatDataSetElement("战斗内角色死亡", "填写站位", DebugDataSetElement.InputType.Button, o =>
        {
            // Typed text is a battle position, and a negative number targets the hero; see
            // _RoleDeath.
            _RoleDeath(o);
        });
        CreatDataSetElement("战斗内角色复活", "填写站位", DebugDataSetElement.InputType.Button, o =>
        {
            // Same position rule as the death entry; see _RoleRecover.
            _RoleRecover(o);
        });
        CreatDataSetElement("添加召唤物", "站位;0-前;角色id", DebugDataSetElement.InputType.Button, o =>
        {
            // Input is "position;frontFlag;roleId", e.g. "2;0;1001" adds role 1001 in front of the
            // role at position 2. A front flag other than 0, or one that does not parse, places it
            // not in front. Nothing happens outside battle, with other than three parts, or when
            // no role is found at the position.
            if (string.IsNullOrEmpty(o) || !BattleHelper.IsInBattle)
            {
                return;
            }

            var args = o.Split(';');
            if (args.Length != 3)
            {
                return;
            }

            BattleRole owner = null;
            bool isFront = false;
            if (int.TryParse(args[0], out int position))
            {
                owner = BattleHelper.FightContent.GetPositionRole(position);
            }

            if (int.TryParse(args[1], out int front))
            {
                isFront = front == 0;
            }

            if (int.TryParse(args[2], out int roleId) && owner != null)
            {
                BattleHelper.FightContent.AddSummonRole(owner, roleId, isFront, false, "", null, null, null);
            }
        });
        CreatDataSetElement("角色主动逃跑", "0", DebugDataSetElement.InputType.Button, o =>
        {
            if (!BattleHelper.IsInBattle)
            {
                return;
            }

            // Empty input makes the battle hero escape. Otherwise each semicolon-separated config
            // id is looked up first among allies, then among current-wave enemies, and the first
            // match escapes. Parts that do not parse, or that match no role, are skipped.
            if (string.IsNullOrEmpty(o))
            {
                BattleHelper.FightContent.EscapeBattle(BattleHelper.BattleHeroInfo, true);
                return;
            }

            var args = o.Split(';');
            for (int i = 0; i < args.Length; i++)
            {
                if (int.TryParse(args[i], out int id))
                {
                    BattleRole role = BattleHelper.FightContent.Allies.Find(ally => ally.Data.ConfigId == id);
                    if (role == null)
                    {
                        role = BattleHelper.FightContent.CurWaveEnemies.Find(enemy => enemy.Data.ConfigId == id);
                    }

                    if (role != null)
                    {
                        BattleHelper.FightContent.EscapeBattle(role, true);
                    }
                }
            }
        });
    }

    public async Task ClearTask(string o)
    {
        // Afterwards the list is never null: when none exists, an empty one is created and stored
        // on the hero info before Clear runs. Nothing inside is awaited; the Task signature only
        // lets Init await the call.
        List<MOD.TaskChainRecord> records = BattleHelper.SceneHeroData.Info.TaskChainRecords;
        if (records == null)
        {
            records = new List<MOD.TaskChainRecord>();
            BattleHelper.SceneHeroData.Info.TaskChainRecords = records;
        }

        records.Clear();
    }

    public async Task TestTask(string o)
    {
        // Input needs exactly five semicolon-separated fields, e.g. "1;chainKey;nodeKey;subKey;x".
        // Field 0 sets the data type only when it is a nonzero, defined ETaskDataType value, so
        // otherwise TaskData keeps its default. Fields 1 to 3 become the chain, node and sub-node
        // keys.
        if (string.IsNullOrEmpty(o))
        {
            return;
        }

        var args = o.Split(';');
        if (args.Length != 5)
        {
            return;
        }

        var taskData = new GamePlayEvent.Record.SaveTaskChainOption.TaskData();
        if (int.TryParse(args[0], out int dataType) && dataType != 0 &&
            System.Enum.IsDefined(typeof(GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType), dataType))
        {
            taskData.TaskDataType = (GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType)dataType;
        }

        taskData.ChainKey = args[1];
        taskData.NodeKey = args[2];
        taskData.SubTaskDataNodeKey = args[3];
        // The collection initializer adds taskData to the option's existing taskList rather than
        // replacing the list.
        await new GamePlayEvent.Record.SaveTaskChainOption()
        {
            taskList = { taskData }
        }.Run(BattleHelper.MapHero);
    }

    public void AddTrait(string index)
    {
        // Empty input adds one inherit entry for each Experience trait whose id matches no Id in
        // the list returned by GetRoleInherit, read once before the loop. A number adds one entry
        // for that trait id with no duplicate check. Each new entry gets the fixed name and a
        // single trait.
        if (string.IsNullOrEmpty(index))
        {
            List<MOD.TraitData> traitList = Singleton<ResManager>.Instance.TraitFactory.Traits;
            var roleInherits = Singleton<HallWorld>.Instance.GetRoleInherit();
            for (int i = 0; i < traitList.Count; i++)
            {
                if (traitList[i].Type == MOD.ETraitType.Experience)
                {
                    if (roleInherits.Find(o => o.Id == traitList[i].Id) == null)
                    {
                        RoleInheritData inheritData = new RoleInheritData();
                        inheritData.Name = "X0705";
                        inheritData.Traits.Add(traitList[i].Id);
                        Singleton<HallWorld>.Instance.HallData.HallLibrary.RoleInherits.Add(inheritData);
                    }
                }
            }
        }
        else
        {
            RoleInheritData inheritData = new RoleInheritData();
            inheritData.Name = "X0705";
            inheritData.Traits.Add(int.Parse(index));
            Singleton<HallWorld>.Instance.HallData.HallLibrary.RoleInherits.Add(inheritData);
        }
    }

    public async void EnterFightTest(string str)
    {
        // The call is refused while a battle is running, and the attempt is logged.
        if (BattleHelper.IsInBattle)
        {
            UnityEngine.Debug.LogError("已在战斗中，无法执行进入战斗的操作");
            return;
        }

        List<BattleNpcRole> enemies = new List<BattleNpcRole>();
        var strArr = str.Split(';');
        if (strArr.Length > 0)
        {
            // Each numeric id is spawned in the current room and awaited before the next, and the
            // callback collects the spawned NPC; text that does not parse is skipped. "abc"
            // therefore gives an empty enemy list and still enters battle on the fixed field name.
            for (int i = 0; i < strArr.Length; i++)
            {
                int id = 0;
                if (int.TryParse(strArr[i], out id))
                {
                    await BattleHelper.WorldContent.CurrentActiveRoom.AddBattleNpc(id, o =>
                    {
                        enemies.Add(o);
                    });
                }
            }
        }

        List<BattleRole> heros = new List<BattleRole>();
        heros = BattleHelper.GetHeroTeamRoleList();
        BattleOverCheckData checkData = new BattleOverCheckData();
        await Singleton<GameWorld>.Instance.EnterBattle("教堂", heros, enemies, checkData);
    }
    
    public async void EnterFightTestSingle(string str)
    {
        if (BattleHelper.IsInBattle)
        {
            UnityEngine.Debug.LogError("已在战斗中，无法执行进入战斗的操作");
            return;
        }
        List<BattleNpcRole> enemies = new List<BattleNpcRole>();
        var strArr = str.Split(';');
        string fieldStr = "";
        // Input is "npcId;field", e.g. the default "2005;神之血战斗". With fewer than two parts the
        // method returns. Parts after the second are ignored, and an id that does not parse still
        // enters battle on the named field with no enemies.
        if (strArr.Length > 1)
        {
            if (int.TryParse(strArr[0], out int id))
            {
                await BattleHelper.WorldContent.CurrentActiveRoom.AddBattleNpc(id, o =>
                {
                    enemies.Add(o);
                });
            }
            fieldStr = strArr[1];
        }
        else
        {
            return;
        }
        
        List<BattleRole> heros = new List<BattleRole>();
        heros = BattleHelper.GetHeroTeamRoleList();
        var checkData = new BattleOverCheckData();
        await Singleton<GameWorld>.Instance.EnterBattle(fieldStr, heros, enemies, checkData);
    }

    async void _SaveKey(string key)
    {
        // Logged at error level, then the key is saved as a World record for the map hero and the
        // map's record-change handler is awaited.
        UnityEngine.Debug.LogError("存储记录：" + key); 
        var hero = BattleHelper.MapHero;
        RecordHelper.SaveRecord(key, GamePlayEvent.Record.ERecordType.World, hero);
        await BattleHelper.MapContent.OnRecordChange();
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    /// <param name="str"></param>
    async void _RoleDeath(string str)
    {
        // Acts in battle only, and only on text that parses as an integer. A negative position
        // targets the fight hero, otherwise the role at that position. Death comes from a -999
        // CurrentHp change rather than from setting the life state directly.
        if (BattleHelper.IsInBattle)
        {
            int index = 0;
            if (int.TryParse(str, out index))
            {
                if (index < 0)
                {
                    await BattleHelper.FightContent.Hero.Data.ChangeAttr(true,
                        new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentHp, "-999", false), "", true, true);
                }
                else
                {
                    var role = BattleHelper.FightContent.GetPositionRole(index);
                    if (role != null && role.Data != null)
                    {
                        await role.Data.ChangeAttr(true,
                            new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentHp, "-999", false), "", true, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 角色复活
    /// </summary>
    /// <param name="str"></param>
    async void _RoleRecover(string str)
    {
        // Only a dead target is revived, e.g. "-1" for the hero or "3" for the role at position 3.
        // HP is raised by 999 first, and the state is set to Healthy after that change has been
        // awaited.
        if (BattleHelper.IsInBattle)
        {
            int index = 0;
            if (int.TryParse(str, out index))
            {
                if (index < 0)
                {
                    if (BattleHelper.FightContent.Hero.IsDeath)
                    {
                        await BattleHelper.FightContent.Hero.Data.ChangeAttr(true,
                            new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentHp, "999", false), "", true, true);
                        await BattleHelper.FightContent.Hero.SetLiftState(ELifeState.Healthy, false, true);
                    }
                }
                else
                {
                    var role = BattleHelper.FightContent.GetPositionRole(index);
                    if (role != null && role.Data != null)
                    {
                        if (role.IsDeath)
                        {
                            await role.Data.ChangeAttr(true,
                                new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentHp, "999", false), "", true, true);
                            await role.SetLiftState(ELifeState.Healthy, false, true);
                        }
                    }
                }
            }
        }
    }


    private void CalFPS()
    {
        // Text_Fps must be assigned. Once elapsed time reaches ShowTime the average is written and
        // both counters reset; e.g. 58 frames over 1.02 s gives (int)56.86 = 56.
        _fpscount++;
        _fpsDeltaTime += Time.deltaTime;
        if (_fpsDeltaTime >= this.ShowTime)
        {
            int fps = (int)(_fpscount / _fpsDeltaTime);
            this.Text_Fps.text = fps.ToString();

            _fpscount = 0;
            _fpsDeltaTime = 0;
        }
    }

    public void ClearModule(string moduleKey)
    {
        // Name and clear text come from the ending config entry with this key. When the key is
        // empty or unmatched they stay new empty objects, and the key is still passed to the
        // panel, which opens in Normal mode.
        LocalizationKeyData nameKey = new LocalizationKeyData();
        ClearTextData clearTextData = new ClearTextData();
        var open_key = moduleKey;
        if (!string.IsNullOrEmpty(moduleKey))
        {
            var data = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.EndingConfig
                .Find(o => o.Key == moduleKey);
            if (data != null)
            {
                nameKey = data.Name;
                clearTextData = data.ClearText;
            }
        }

        PrefabSingleton<UIModuleClearPanel>.Instance.Open(open_key, nameKey, EModuleClearMode.Normal,
            false, clearTextData);
    }

    public void ClearFakeModule(string moduleKey)
    {
        // Same lookup as ClearModule; only the mode differs, LoadAndBack instead of Normal.
        LocalizationKeyData nameKey = new LocalizationKeyData();
        ClearTextData clearTextData = new ClearTextData();
        var open_key = moduleKey;
        if (!string.IsNullOrEmpty(moduleKey))
        {
            var data = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.EndingConfig
                .Find(o => o.Key == moduleKey);
            if (data != null)
            {
                nameKey = data.Name;
                clearTextData = data.ClearText;
            }
        }

        PrefabSingleton<UIModuleClearPanel>.Instance.Open(open_key, nameKey, EModuleClearMode.LoadAndBack,
            false, clearTextData);
    }

    public async void Update()
    {
        // CalFPS runs first on each frame. Unity skips Update on inactive objects, so once the
        // check below deactivates the panel it stays hidden, and FPS counting stops, until
        // something reactivates it.
        CalFPS();
        if (transform.gameObject.activeInHierarchy && !MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            transform.gameObject.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
        }
    }

    public async Task Screenshot()
    {
        // Waiting for end of frame lets the frame finish rendering before ReadPixels copies the
        // whole screen into an RGB24 texture with mipmaps. Apply uploads the pixels, then ES3
        // writes a PNG to the desktop named from Time.time, e.g. 12.5Shoot.png.
        await new WaitForEndOfFrame();
        Rect rectReadPicture =
            new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);
        Texture2D screenShot =
            new Texture2D((int)rectReadPicture.width, (int)rectReadPicture.height, TextureFormat.RGB24, true);
        screenShot.ReadPixels(rectReadPicture, 0, 0);

        screenShot.Apply();

        var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/" +
                       UnityEngine.Time.time + "Shoot" + ".png";
        ES3.SaveImage(screenShot, path);
    }

    public void ChangeAllyDiceResult(int index)
    {
    }

    public void ChangeEnemyDiceResult(int index)
    {
    }

    #region TextParse
    public void OpenParseView()
    {
        // Shows the parse root over the panel and hides the normal list, top bar and old button;
        // both TextComParseTrs and the Awake lookups must be set.
        TestComPanel.gameObject.SetActive(true);
        TextComParseTrs.gameObject.SetActive(true);
        TestComScrollView.gameObject.SetActive(false);
        TestComTop.gameObject.SetActive(false);
        OldBtn.gameObject.SetActive(false);
    }

    public void CloseParseView()
    {
        // Returns the pooled rows and drops the parsed option before restoring the normal list, so
        // a reopened view starts empty and Run does nothing until the next parse.
        ClearComList();
        ParseOption = null;
        TestComPanel.gameObject.SetActive(false);
        TextComParseTrs.gameObject.SetActive(false);
        OldBtn.gameObject.SetActive(true);
        TestComScrollView.gameObject.SetActive(true);
        TestComTop.gameObject.SetActive(true);
    }

    public void ClearComList()
    {
        // Recycles every row before clearing, so no pooled row is lost from the pool.
        for (int i = 0; i < _comList.Count; i++)
        {
            ComListPool.Recycle(_comList[i]);
        }

        _comList.Clear();
    }

    public void OnClickParseText()
    {
        // Old rows are cleared first, so rows never build up over repeated parses; empty input
        // only logs and returns.
        ClearComList();
        string content = TextComInput.text;
        if (string.IsNullOrEmpty(content))
        {
            UnityEngine.Debug.LogError("未输入解析文本");
            return;
        }

        ParseOption = new TextParserOption();
        ParseOption.Content = content;
        // ParseScript fills OptLines from Content. Each non-null line whose type carries a
        // LabelText attribute gets one row showing that label, so lines without the attribute are
        // still run but never listed.
        ParseOption.ParseScript();

        if (ParseOption.OptLines != null && ParseOption.OptLines.Count > 0)
        {
            for (int i = 0; i < ParseOption.OptLines.Count; i++)
            {
                var opt = ParseOption.OptLines[i];
                if (opt != null)
                {
                    var att = opt.GetType().GetCustomAttribute<LabelTextAttribute>();
                    if (att != null)
                    {
                        Transform trsEle = ComListPool.Alloc<Transform>();
                        trsEle.GetComponentInChildren<Text>().text = att.Text;
                        _comList.Add(trsEle);
                    }
                }
            }
        }
    }

    public async void OnClickRunParse()
    {
        // Runs the last parsed option on the map hero; it does nothing when nothing has been
        // parsed or the parse produced no lines.
        if (ParseOption == null || ParseOption.OptLines == null || ParseOption.OptLines.Count <= 0)
        {
            return;
        }

        await ParseOption.Run(BattleHelper.MapHero);
    }
    #endregion
    #region Record
    public void ShowHeroRecord()
    {
        // Old rows are cleared first. With no scene hero data or no GameWorld, the method returns
        // before showing the view; otherwise each event record key becomes one pooled Text row, in
        // list order.
        ClearRecord();
        var hero = BattleHelper.SceneHeroData;
        if (hero == null || !Singleton<GameWorld>.HasInstance)
        {
            return;
        }

        RecordView.gameObject.SetActive(true);
        var list = hero.Info.EventRecords;
        for (int i = 0; i < list.Count; i++)
        {
            var ele = list[i];
            Text textEle = RecordPool.Alloc<Text>();
            textEle.text = ele.Key;
            _recordList.Add(textEle.transform);
        }
    }

    public void ClearRecord()
    {
        // Mirrors ClearComList for the record rows and RecordPool.
        for (int i = 0; i < _recordList.Count; i++)
        {
            RecordPool.Recycle(_recordList[i]);
        }

        _recordList.Clear();
    }
    #endregion
}
