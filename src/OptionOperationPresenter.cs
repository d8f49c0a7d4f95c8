/*
 * Decides whether a map unit's interaction options are shown, where they go, and runs the option
 * the player picks. The short OpenOptionOperationPanel overload collects tag options from the unit
 * and normal options from an NPC, then calls the full overload. The full overload closes
 * everything on any blocking condition and otherwise sends options to the AVG child menu, to
 * UIOptionOperationPanel, or to both. Element and CanUseMoveNode are state shared between opening
 * and acting, and CloseOptionPanel clears Element. OnActionOption closes the panel, may turn the
 * hero and NPC toward each other, saves the option title as plot, runs the option's callback and
 * applies trait-award effects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;

public class OptionOperationPresenter : Singleton<OptionOperationPresenter>
{
    public OperationViewData Data;

    public OperationViewData NormalData;

    /// <summary>
    /// The unit whose options are shown. It is set only after every check in the full overload
    /// passes and is cleared by CloseOptionPanel; the short overload compares against it, so a
    /// repeated request for the same unit does nothing.
    /// </summary>
    public MOD_Entity_BaseUnit Element;

    /// <summary>
    /// Set from the MoveNode argument only on the non-AVG path. In explore rooms OnActionOption
    /// reads it to decide whether the hero and NPC move and turn before the callback.
    /// </summary>
    public bool CanUseMoveNode;

    /// <summary>
    /// True while the module clear panel is open. The full overload then closes the option panel,
    /// and the short overload returns without doing anything.
    /// </summary>
    private bool _isLimit
    {
        get { return PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen; }
    }

    /// <summary>
    /// Every rejection calls CloseOptionPanel, so a panel opened earlier for another unit does not
    /// stay open. The checks run in this order: null unit, both lists null, both lists empty, clear
    /// panel open, then dead hero.
    /// </summary>
    public async Task OpenOptionOperationPanel(MOD_Entity_BaseUnit element, OperationViewData viewData, OperationViewData normalViewData = null,bool MoveNode = true, bool isForce = false, bool isPerson = false, bool isExplore = false)
    {
        if (element == null)
        {
            CloseOptionPanel();
            return;
        }

        if (viewData == null && normalViewData == null)
        {
            CloseOptionPanel();
            return;
        }
        // isNoKey is true when neither list has options, so nothing is shown. closeRight is true
        // when only the normal list has options, and it is passed on to the panel.
        var isNoKey = true;
        var closeRight = false;
        if (viewData != null && viewData.Options.Count > 0)
        {
            isNoKey = false;
        }

        if (normalViewData != null && normalViewData.Options.Count > 0)
        {
            isNoKey = false;
        }

        if (isNoKey)
        {
            CloseOptionPanel();
            return;
        }

        if (_isLimit)
        {
            CloseOptionPanel();
            return;
        }

        // For example, with viewData null and normalViewData holding two options, isNoKey becomes
        // false and closeRight becomes true.
        if (viewData == null || viewData.Options.Count <= 0)
        {
            closeRight = true;
        }

        var heroData = BattleHelper.SceneHeroInfo;
        if (heroData != null && heroData.IsDeath)
        {
            CloseOptionPanel();
            return;
        }

        Element = element;

        // When viewData exists, addOps becomes viewData.Options itself, not a copy. The icon
        // defaults and the exit option inserted below therefore also change viewData's own list.
        List<OperationViewData.OptionViewData> addOps = new List<OperationViewData.OptionViewData>();
        if (viewData != null)
        {
            addOps = viewData.Options;
        }

        // Options of a unit with a bound NPC that have no icon get the chat mark.
        if (element.BindNpc != null)
        {
            addOps.ForEach(o =>
            {
                if (string.IsNullOrEmpty(o.OptionIcon.Key))
                {
                    o.OptionIcon.Key = nameof(EUiIcon.optionPanel_chatMark);
                }
            });
        }

        // An explore room hides the AVG panel: its options then go to the option panel, as the hero's control expects.
        if (AvgPresenterHelper.IsAvgMode && !MonoSingleton<AvgPresenter>.Instance.IsHidePanelState)
        {
            // The early checks allow viewData to be null whenever normalViewData has options, and a
            // null viewData counts as having no SelectPanel flag.
            if (element.IsExpandedOption() && viewData?.ActionType.HasFlag(EOperationActionType.SelectPanel) != true)
            {
                // The exit option is inserted at index 0, so it is listed first. Its callback
                // drops the hero's current trigger element and closes the panel.
                OperationViewData.OptionViewData op = new OperationViewData.OptionViewData();
                op.OptionNameKey = new TextParamPlotViewData();
                op.OptionNameKey.KeyData = new LocalizationGlobalKeyData() { InputText = "退出交互" };
                op.OptionIcon.Key = nameof(EUiIcon.optionPanel_exitMark);
                op.ActionType |= EOperationActionType.DoubleAction;
                op.ActionType |= EOperationActionType.NoTitle;
                op.ActionType |= EOperationActionType.NoFunction;
                op.Callback += async () =>
                {
                    BattleHelper.MapHero.CurrentTriggerElement = null;
                    CloseOptionPanel();
                };
                addOps.Insert(0, op);
            }

            // Each normal option gets an extra appended callback. It re-shows the room options
            // that were read into list before the panel opened, then re-enables the map info
            // display.
            if (isExplore)
            {
                var list = PrefabSingleton<UIAvgPanel>.Instance.GetOpts();

                for (int i = 0; normalViewData != null && i < normalViewData.Options.Count; i++)
                {
                    normalViewData.Options[i].Callback += async () =>
                    {
                        await PrefabSingleton<UIAvgPanel>.Instance.ShowRoomOptions(list);
                        PrefabSingleton<UIMapPanel>.Instance.ActiveInfoDisplay(true);
                    };
                }

                // In explore mode both lists go to the option panel. The AVG child menu is opened
                // afterwards only if addOps has entries.
                await PrefabSingleton<UIOptionOperationPanel>.Instance.Open(viewData, normalViewData, isForce, isPerson, closeRight,
                    isExplore);

                if (addOps == null || addOps.Count <= 0)
                {
                    return;
                }
            }
            else if (element.BindNpc != null && viewData?.ActionType.HasFlag(EOperationActionType.SelectPanel) != true)
            {
                PrefabSingleton<UIOptionOperationPanel>.Instance.Open(normalViewData, isForce, isPerson, true, isExplore);
            }

            // Reached in every AVG case except explore mode with an empty addOps. addOps can still
            // be empty here, for example when viewData is null and no exit option was added.
            await MonoSingleton<AvgPresenter>.Instance.OpenChildMenu(addOps);
        }
        else
        {
            // The action tip appears only in an exploration module, and only when no map event
            // panel or person room panel is open and no plot is playing.
            if (!PrefabSingleton<UIMapEventPanel>.Instance.IsOpen &&
                BattleHelper.World.PlotState != GameWorldInstance.EPlotState.Play &&
                !PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen &&
                BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
            {
                element.ShowActionTip(true);
            }

            // Only this path stores MoveNode. The AVG path leaves CanUseMoveNode as it was.
            CanUseMoveNode = MoveNode;
            await PrefabSingleton<UIOptionOperationPanel>.Instance.Open(viewData, normalViewData, isForce, isPerson, closeRight,
                isExplore);
        }
    }
    
    /// <summary>
    /// Does nothing when the clear panel is open, when the unit already is Element, or when the
    /// unit is null. With isForce it also does nothing when the unit's record location is inactive.
    /// The NPC for normal options comes from the node's BindNpc when the unit has a node, and
    /// otherwise from the unit's own Npc.
    /// </summary>
    public async Task OpenOptionOperationPanel(MOD_Entity_BaseUnit element,bool isForce = false)
    {
        if (_isLimit)
        {
            return;
        }
        if(Element == element)
        {
            return;
        }
        if(element == null)
        {
            return;
        }
        if (isForce)
        {
            if (!element.CurrentRecordData.Loaction.IsActive)
            {
                return;
            }
        }
        var viewData = element.GetTagOptions(isForce);
        MOD_Entity_Npc model = null;
        if (element.Node != null)
        {
            var nodeData = element.Node.GetNodeData();
            if (nodeData != null)
            {
                if (!string.IsNullOrEmpty(nodeData.BindNpc))
                {
                    model = BattleHelper.GetTarNpcModel(nodeData.BindNpc);
                }
            }
        }
        else
        {
            if (element.Npc != null)
            {
                model = element.Npc;
            }
        }
        OperationViewData normalViewData = null;
        if (model != null)
        {
            normalViewData = model.GetNormalOptions(element);
        }

        // The full overload runs with its default flags, so MoveNode is true and isForce, isPerson
        // and isExplore are false.
        await OpenOptionOperationPanel(element, viewData, normalViewData);
    }

    /// <summary>
    /// Clearing Element here lets a later request for the same unit pass the Element check in the
    /// short overload. In AVG mode the AVG options are cleared as well.
    /// </summary>
    public void CloseOptionPanel()
    {
        Data = null;
        NormalData = null;
        Element = null;
        if (AvgPresenterHelper.IsAvgMode)
        {
            MonoSingleton<AvgPresenter>.Instance.ClearOption();
        }
        
        PrefabSingleton<UIOptionOperationPanel>.Instance.Close();
    }

    /// <summary>
    /// The panel is closed before the option's callback runs, so any panel the callback opens is
    /// not closed by this method.
    /// </summary>
    public async Task OnActionOption(OperationViewData.OptionViewData actionData, MOD_Entity_BaseUnit unit)
    {
        if (PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen)
        {
            CloseOptionPanel();
            return;
        }

        // With no unit, the panel is closed and the callback runs at once. CheckUnitIsAddPlot
        // returns true for null, so the title is saved whenever the option has a name key.
        if (unit == null)
        {
            CloseOptionPanel();
            if (actionData != null && actionData.OptionNameKey != null && CheckUnitIsAddPlot(unit))
            {
                AvgPresenterHelper.AddTitlePlotSave(actionData.OptionNameKey);
            }

            await (actionData.Callback?.Invoke());
            return;
        }

        if (actionData == null)
        {
            return;
        }

        PrefabSingleton<UIHallPanel>.Instance.ActivePosContent(false);
        CloseOptionPanel();
        var actionElement = unit;
        actionElement.ShowActionTip(false);
        // Finds the NPC that may face the hero: the unit itself when it is an NPC, otherwise the
        // NPC bound to its node. A set IsDialogNoLookHero flag on the node wins; otherwise the
        // NPC's own setting is used.
        var model = actionElement as MOD_Entity_Npc;
        var node = actionElement as MOD_Entity_Node;
        var isNpcNoLookHero = false;
        if (model != null)
        {
            isNpcNoLookHero = model.IsDialogNoLookHero();
        }
        else if (node != null)
        {
            if (!string.IsNullOrEmpty(node.GetNodeData().BindNpc))
            {
                model = BattleHelper.GetTarNpcModel(node.GetNodeData().BindNpc);
                var isNoLookHero = node.GetNodeData().IsDialogNoLookHero;
                if (isNoLookHero)
                {
                    isNpcNoLookHero = isNoLookHero;
                }
                else
                {
                    if (model != null)
                    {
                        isNpcNoLookHero = model.IsDialogNoLookHero();
                    }
                }
            }
        }

        // In an explore room with CanUseMoveNode set, the camera follows the NPC. The hero closes
        // in on the unit when it is the current nest element, and looks at it unless it is a door.
        // If the NPC can act, the option runs here and the method returns, skipping the trait
        // awards below.
        if (BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.RoomType == ERoomType.ExploreRoom)
        {
            if (CanUseMoveNode)
            {
                if (model != null)
                {
                    BattleHelper.MapHero.Room.RoomEntity.SetFollowCamera(model.Model.Trans_Center);
                }

                if (BattleHelper.MapHero.CurrentNestElement == actionElement)
                {
                    await BattleHelper.MapHero.OnNearTarget(BattleHelper.MapHero.CurrentNestElement);
                }

                if (actionElement.Door == null)
                {
                    BattleHelper.MapHero.LookAtTarget(actionElement.transform);
                }

                if (model != null && !model.BattleRole.IsUnableAct)
                {
                    if (!isNpcNoLookHero)
                    {
                        model.LookAtHero(false);
                    }
                    if (actionData != null && actionData.OptionNameKey != null && CheckUnitIsAddPlot(unit))
                    {
                        AvgPresenterHelper.AddTitlePlotSave(actionData.OptionNameKey);
                    }
                    await (actionData.Callback?.Invoke());
                    return;
                }
            }

            // Reached when moves were off or no NPC could act. The flag is reset so the next
            // option uses moves again.
            CanUseMoveNode = true;
        }

        if (actionData != null && actionData.OptionNameKey != null && CheckUnitIsAddPlot(unit))
        {
            AvgPresenterHelper.AddTitlePlotSave(actionData.OptionNameKey);
        }

        await (actionData.Callback?.Invoke());

        // If the hero has no SystemAttribute, the trait awards are allowed by default. An option that left the world
        // (quitting the tutorial) leaves no hero.
        var canTriggerConceptSelectAward = true;
        if (BattleHelper.SceneHeroData?.SystemAttribute != null)
        {
            canTriggerConceptSelectAward = BattleHelper.SceneHeroData.SystemAttribute.CanTriggerConceptTrait.Value;
        }
        // The first award id the hero holds triggers the hero's concept trait effect, when
        // allowed, and the career focus skill, and then the loop stops. For example, with ids [5,
        // 8] and the hero holding only 8, both trigger once for 8.
        if (actionData.OptData != null && actionData.OptData.TraitAwards != null && canTriggerConceptSelectAward)
        {
            bool triggerConceptSelectAward = false;
            for (int i = 0; i < actionData.OptData.TraitAwards.Ids.Count; i++)
            {
                var nodeTraitId = actionData.OptData.TraitAwards.Ids[i];
                var trait = TraitHelper.GetTraitData((RoleData)BattleHelper.SceneHeroData, nodeTraitId);
                if (trait != null)
                {
                    triggerConceptSelectAward = true;
                    if (TraitHelper.CanTriggerConceptTraitEffect(BattleHelper.SceneHeroInfo))
                    {
                        await trait.TriggerConceptTraitEffect(true);
                    }
                    await CareerHelper.TriggerCareerFocusSkillEffect(BattleHelper.SceneHeroInfo, ECareerEffectTrigger.ChooseConceptOption);
                    break;
                }
            }

            // Each teammate other than the hero triggers its career focus skill at most once, if
            // it holds any of the award ids.
            var teammates = BattleHelper.GetAllTeamRoleList();
            for (int i = 0; i < teammates.Count; i++)
            {
                var roleData = teammates[i];
                if (roleData != BattleHelper.SceneHeroInfo)
                {
                    for (int j = 0; j < actionData.OptData.TraitAwards.Ids.Count; j++)
                    {
                        var trait = TraitHelper.GetTraitData(roleData, actionData.OptData.TraitAwards.Ids[j]);
                        if (trait != null)
                        {
                            await CareerHelper.TriggerCareerFocusSkillEffect(roleData, ECareerEffectTrigger.ChooseConceptOption);
                            break;
                        }
                    }
                }
            }

            // ConceptSelectAward runs only when the hero held one of the ids. Traits held only by
            // teammates do not trigger it.
            if (triggerConceptSelectAward)
            {
                await BattleHelper.SceneHeroData.ConceptSelectAward();
            }
        }
    }

    /// <summary>
    /// Highlights the hovered skill, then shows its name, description and action cost.
    /// </summary>
    public void OnSkillPointEnter(UIInteractiveSkillElement element)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.ActiveSkillFrame(element);
        ActiveSkillDes(true);
        FreshCommonDes(element.Data.SkillData, element.Data.ActionCost);
    }

    public void SetActionData(OperationViewData.OptionViewData actionData)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.SetActionData(actionData);
    }

    public void ActiveSkillDes(bool active)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.ActiveSkillDes(active);
    }

    public void ActiveOptionFrame(UIOptionOperationElement operationElement)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.ActiveOptionFrame(operationElement);
    }

    public void ActiveDes(bool active)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.ActiveDes(active);
    }

    /// <summary>
    /// Nothing is refreshed when there is no map content. cost stays 0 unless the map's rule module
    /// applies the action cost; for example, a limit with ActionCost 3 shows 3 only when
    /// CheckCanTriggerRuleModuleActionCost accepts it.
    /// </summary>
    public void FreshCommonDes(OptionSkillData skilldata, MOD.ActionCostLimitData actionCost)
    {
        if (BattleHelper.MapContent == null)
        {
            return;
        }

        var cost = 0;
        if (BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(actionCost))
        {
            cost = actionCost.ActionCost;
        }

        PrefabSingleton<UIOptionOperationPanel>.Instance.FreshCommonDes(skilldata.Name, skilldata.Des, cost);
    }

    public void OnSelectElement(UIOptionOperationElement element)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.OnSelectElement(element);
    }

    public void OnSelectElement(UIInteractiveSkillElement element)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.OnSelectElement(element);
    }

    public void OnDeselectElement(UIOptionOperationElement element)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.OnDeselectElement(element);
    }

    public void OnDeselectElement(UIInteractiveSkillElement element)
    {
        PrefabSingleton<UIOptionOperationPanel>.Instance.OnDeselectElement(element);
    }

    /// <summary>
    /// Decides whether the chosen option's title is saved as plot. It returns false only for a unit
    /// with a single option whose node event tags include Storage. Any missing piece on the way (no
    /// unit, no single option, no node, no node data, or no tags) gives true.
    /// </summary>
    private bool CheckUnitIsAddPlot(MOD_Entity_BaseUnit unit)
    {
        if (unit == null)
        {
            return true;
        }

        if (unit.GetOnlyOneOption() == null)
        {
            return true;
        }

        //是否是只有出来的判断
        if (unit.Node == null)
        {
            return true;
        }

        var node = unit.Node.GetNodeData();
        if (node == null)
        {
            return true;
        }
        else
        {
            if (node.EventData == null || node.EventData.Tags == null || node.EventData.Tags.Tags == null)
            {
                return true;
            }

            var tagList = node.EventData.Tags.Tags;
            for (int i = 0; i < tagList.Count; i++)
            {
                if (tagList[i].Tag == GamePlayTag.EMapTag.Storage)
                {
                    return false;
                }
            }
        }

        return true;
    }
}
