/*
 * Drives the screen where the player builds a team before entering a story module. FreshCards
 * rebuilds two pooled card lists from HallWorld.ALLRole and SelectedRoleDatas, in which index 0 is
 * the leader and later entries are teammates. Clicking a library card opens a sub-menu whose
 * callbacks add, promote or remove roles and then rebuild the cards. The enter button starts a
 * chain of awaited checks (partner slots, mythical items, career choices, rule-module restart cost
 * and interlude time). The chain ends by recording teammates in HallWorld and opening the
 * start-item panel for the leader.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

[AsyncLoadEnable(false)]	
[ResourceConfig("UI/Prefabs/UIRoleSelectPanel/UIRoleSelectPanel")]
public class UIRoleSelectPanel : PrefabSingleton<UIRoleSelectPanel>
{
	/// <summary>
	/// Team being assembled. Index 0 is treated as the leader by _OnRoleDecided, and the leader
	/// action replaces or fills that slot. The remaining entries become teammates.
	/// </summary>
	public List<RoleLibraryData> SelectedRoleDatas = new List<RoleLibraryData>();
	public List<UINewRoleCardElement> RoleCardList = new List<UINewRoleCardElement>();
	/// <summary>
	/// Last library card clicked. Sub-menu callbacks read this field when they run, not when the
	/// menu is built, so a later click changes what an older callback acts on.
	/// </summary>
	public UINewRoleCardElement ClickedNewRoleElement;
	public List<UIRoleSelectedCardElement> SelectedRoleCardList = new List<UIRoleSelectedCardElement>();
	public RoleLibraryData CurRole;
	public bool IsOpen;
	public bool IsLocked;
	private ScrollViewNevigation _nevigation;

    public FastPrefabPool Pool_Role_Library;
    public FastPrefabPool Pool_Role_Selected;
    public Animator Anim_Content;
    public Image Image_black;
    public Button Button_Close;
    public Transform Trans_Library;
    public Text Text_RoleLibraryTitle;
    public ScrollRect ScrollView_Role;
    public Transform Trans_Selected;
    public Text Text_RoleSelectTitle;
    public Button Button_EnterMod;
    public Image Image_Frame;

    /// <summary>
    /// RemoveAllListeners runs before each AddListener, so running this again leaves one handler
    /// per button instead of stacking duplicates.
    /// </summary>
    protected override void Initialize()
	{
		// Paired with RemoveListener in Uninitialize, so the event manager does not keep calling a
		// panel that is torn down.
		Singleton<GameEventManager>.Instance.AddListener(EGameEvent_GamePlay.DeleteTraitAndSave, UpdateViewByEventManager);
		_nevigation = ScrollView_Role.GetComponent<ScrollViewNevigation>();
		_nevigation.Init();
		Button_Close.onClick.RemoveAllListeners();
		Button_Close.onClick.AddListener(delegate
		{
			OnQuitClick();
		});
		Button_EnterMod.onClick.RemoveAllListeners();
		Button_EnterMod.onClick.AddListener(delegate
		{
			OnSaveClick();
		});
	}

	protected override void Uninitialize()
	{
		Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_GamePlay.DeleteTraitAndSave, UpdateViewByEventManager);
	}

	public void OnKeyDownEscape()
	{
		Close();
	}

	public void OnQuitClick()
	{
		_PlaySound();
		Close();
	}

	/// <summary>
	/// Clears the team and the click state, returns every card to its pool and unregisters from
	/// UIRoot. A later Open therefore starts with an empty team.
	/// </summary>
	public void Close()
	{
		SelectedRoleDatas.Clear();
		ClickedNewRoleElement = null;
		_ClearRoleCard();
		IsOpen = false;
		PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
		Anim_Content.gameObject.SetActive(false);
        // The hall panel is reopened only when it exists, no GameWorld singleton is live, and
        // BattleHelper.World has finished initialising. Otherwise the hall stays closed.
        if (PrefabSingleton<UIHallPanel>.HasInstance
            && !Singleton<GameWorld>.HasInstance
            && BattleHelper.World != null
            && BattleHelper.World.IsInitOver)
        {
            PrefabSingleton<UIHallPanel>.Instance.Open();
        }
    }

    /// <summary>
    /// Returns every library and team card to its pool. Team cards are reset before recycling, so a
    /// reused card carries no previous role.
    /// </summary>
    private void _ClearRoleCard()
	{
		RoleCardList.ForEach(delegate(UINewRoleCardElement element)
		{
			Pool_Role_Library.Recycle(element.transform);
		});
		RoleCardList.Clear();
		SelectedRoleCardList.ForEach(delegate(UIRoleSelectedCardElement element)
		{
			element.Reset();
			Pool_Role_Selected.Recycle(element.transform);
		});
		SelectedRoleCardList.Clear();
	}

	/// <summary>
	/// The IsOpen guard makes repeated calls a no-op, so the panel is not registered with UIRoot
	/// twice and the cards are not rebuilt needlessly.
	/// </summary>
	public void Open()
	{
		if (!IsOpen)
		{
            PrefabSingleton<UIHallPanel>.Instance.Close();
			PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
			IsOpen = true;
			FreshCards();
			Anim_Content.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only event id 210 causes a rebuild. Any other id passed in does nothing.
	/// </summary>
	public async Task UpdateViewByEventManager(int eventId = 0, params object[] parms)
	{
		if (eventId == 210)
		{
			FreshCards();
		}
	}

	/// <summary>
	/// Rebuilds both card lists from scratch. Every action that changes SelectedRoleDatas calls
	/// this afterwards.
	/// </summary>
	public void FreshCards()
	{
		ActiveEnterFrame(active: false);
		_ClearRoleCard();
		List<RoleLibraryData> allRoles = Singleton<HallWorld>.Instance.ALLRole;
		for (int i = 0; i < allRoles.Count; i++)
		{
			RoleLibraryData data = allRoles[i];
			// The entry keyed "editorRole" never gets a card.
			if (data.Key == "editorRole")
			{
				continue;
			}

			UINewRoleCardElement cardElement = Pool_Role_Library.Alloc<UINewRoleCardElement>();
			// For partners, the check on the role itself is followed by a check on its ModuleKey.
			// The card counts as finished if either check passes.
			bool isFinished = Singleton<HallWorld>.Instance.RoleFinishModuleCheck(data);
			if (!isFinished && data is PartnerLibraryData partnerData)
			{
				isFinished = Singleton<HallWorld>.Instance.RoleFinishModuleCheck(partnerData.ModuleKey);
			}
			bool haveSaveData = Singleton<SaveManager>.Instance.CheackHaveRoleSaveData(data.Key);
			// A finished role never shows save data, even when SaveManager reports some.
			if (isFinished)
			{
				haveSaveData = false;
			}

			cardElement.Fresh(OnClickElement, OnSelectElement, OnPointEnterElement, 
				data, ScrollView_Role, EUINewRoleCardElementBelong.RoleSelect, 
				isFinished, haveSaveData);
			RoleCardList.Add(cardElement);
		}

		// The first team card gets true as its second argument, and every other card gets false.
		for (int index = 0; index < SelectedRoleDatas.Count; index++)
		{
			UIRoleSelectedCardElement selectedCard = Pool_Role_Selected.Alloc<UIRoleSelectedCardElement>();
			selectedCard.Fresh(SelectedRoleDatas[index], index == 0);
			SelectedRoleCardList.Add(selectedCard);
		}

		// Example: with TeamCount 3, one selected role and COUNT_OF_ROLES 4, this builds 1 filled
		// card, 2 open cards and 1 locked card. If a count comes out negative, its loop simply
		// does not run.
		int emptyCount = BattleHelper.CurModule.TeamCount - SelectedRoleDatas.Count;
		int lockedCount = GameConstants.COUNT_OF_ROLES - BattleHelper.CurModule.TeamCount;
		for (int i = 0; i < emptyCount; i++)
		{
			UIRoleSelectedCardElement emptyCard = Pool_Role_Selected.Alloc<UIRoleSelectedCardElement>();
			emptyCard.Fresh(null, i == 0);
			SelectedRoleCardList.Add(emptyCard);
		}

		for (int lockedIndex = 0; lockedIndex < lockedCount; lockedIndex++)
		{
			UIRoleSelectedCardElement lockedCard = Pool_Role_Selected.Alloc<UIRoleSelectedCardElement>();
			lockedCard.Fresh(null, lockedIndex == 0, isEmpty: true);
			SelectedRoleCardList.Add(lockedCard);
		}

		// Called with no argument, this refreshes the in-team background on every card and leaves
		// none marked selected.
		ChangeElementBG();
	}
	
	public void OnPointEnterElement(UINewRoleCardElement element)
	{
		ActiveElementFrame(element);
	}

	public void OnSelectElement(UINewRoleCardElement element)
	{
		ActiveElementFrame(element);
    }

    /// <summary>
    /// Builds the sub-menu for a library card in this order: details, career (human roles with a
    /// CareerUnlockRecord only), mythical items, carried items, then either team actions or
    /// removal. Team actions appear if the role is not in the team; removal appears if it is.
    /// </summary>
    public void OnClickElement(UINewRoleCardElement element)
	{
		ChangeElementBG(element);
        PrefabSingleton<UISubMenuPanel>.Instance.Close();
        ClickedNewRoleElement = element;
		CurRole = element.Data;
		List<SubMenuSelectionViewData> list = new List<SubMenuSelectionViewData>();
		SubMenuSelectionViewData item = new SubMenuSelectionViewData
		{
			ButtonLocKey = "角色详情",
			Callback = delegate
			{
				_OnDesClick();
			}
		};
		list.Add(item);
		bool isFinished = Singleton<HallWorld>.Instance.RoleFinishModuleCheck(element.Data);
		if (!isFinished && element.Data is PartnerLibraryData data)
		{
			isFinished = Singleton<HallWorld>.Instance.RoleFinishModuleCheck(data.ModuleKey);
		}
        // This one BattleRole is built and installed up front and shared by the career and
        // mythical-item callbacks. BaseData.Role is pointed at it first.
        var CurRoleBattleRole = new Game.BattleRole();
        CurRoleBattleRole.Data = CurRole.BaseData;
        CurRole.BaseData.Role = CurRoleBattleRole;
        CurRole.BaseData.Install(CurRoleBattleRole);
        CurRoleBattleRole.Install(false);

        if (CurRole.BaseData .IsHuman && CurRole.BaseData.CareerUnlockRecord != null)
        {
            SubMenuSelectionViewData careerItem = new SubMenuSelectionViewData
            {
                ButtonLocKey = "职业强化",
                Callback = async delegate
                {
                   await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(CurRoleBattleRole, CurRole, 
                       ENewCharacterInfoPanelShowType.None, true, ENewCharacterInfoSubPanelType.Career);
                }
            };
            list.Add(careerItem);
        }

        SubMenuSelectionViewData mythicalItem = new SubMenuSelectionViewData
        {
            ButtonLocKey = ClickedNewRoleElement.Data is PartnerLibraryData ? "查看神话物品" : "调整神话物品",
            Callback = async delegate
			{
				await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(CurRoleBattleRole, 
                    null, ENewCharacterInfoPanelShowType.None, true, ENewCharacterInfoSubPanelType.MythicalItem);
			}
		};
		list.Add(mythicalItem);
		SubMenuSelectionViewData carriedItem = new SubMenuSelectionViewData
		{
			ButtonLocKey = "查看携带物品",
			Callback = delegate
			{
				PrefabSingleton<UIGameStartGetItemPanel>.Instance.Open(CurRole, EGameStartItemState.Base);
			}
		};
		list.Add(carriedItem);
		StoryModuleData curModule = BattleHelper.CurModule;
		// Membership is decided by Key, not by reference.
		if (SelectedRoleDatas.Find((RoleLibraryData o) => o.Key.Equals(ClickedNewRoleElement.Data.Key)) == null)
		{
			// For non-rule modules, team actions are offered only when the current module and its
			// config are both present.
			if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
			{
				if (curModule != null && curModule.Config != null)
				{
					bool hasSaveData = false;                   

					// Outside guide modules, continuing depends on this role's own save. In a
					// guide module, it depends on the role not being in the library (per
					// HaveLibCheck) while a module save exists.
					if (!curModule.Config.IsGuide)
					{
						if (Singleton<SaveManager>.Instance.CheackHaveRoleSaveData(CurRole.Key))
						{
							hasSaveData = true;
						}
					}
					else if (!Singleton<HallWorld>.Instance.HaveLibCheck(CurRole) && Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData())
					{
						hasSaveData = true;
					}
					if (hasSaveData && !(ClickedNewRoleElement.Data is PartnerLibraryData))
					{
						item = new SubMenuSelectionViewData
						{
							ButtonLocKey = "继续旅程",
							Callback = delegate
							{
								OnContinueModule();
							}
						};
						list.Add(item);
					}

					// The leader action is offered only while the team is empty, and only to
					// non-partner roles that have not finished the module.
					if (SelectedRoleDatas.Count < 1 && !(ClickedNewRoleElement.Data is PartnerLibraryData) && !isFinished)
					{
						item = new SubMenuSelectionViewData
						{
							ButtonLocKey = "成为队长",
							Callback = delegate
							{
								_PlaySound();
								// Roles saved in the interlude controller cannot become leader. A
								// message appears and the team is left unchanged.
								if (PrefabSingleton<UIInterludePanel>.Instance.InterludeCtrl.CheckRoleIsSave(ClickedNewRoleElement.Data.Key))
								{
									PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("角色正在进行幕间故事,无法进入模组", "确定", "取消", null, null);
								}
								else
								{
									if (SelectedRoleDatas.Count > 0)
									{
										SelectedRoleDatas[0] = ClickedNewRoleElement.Data;
									}
									else
									{
										SelectedRoleDatas.Add(ClickedNewRoleElement.Data);
									}
									FreshCards();
								}
							}
						};
						list.Add(item);
					}

					// Joining requires a leader already in place and a free slot. Example: with
					// TeamCount 3 and 2 roles selected, this still appears; with 3 selected it
					// does not.
					if (SelectedRoleDatas.Count > 0 && SelectedRoleDatas.Count < curModule.TeamCount && !isFinished)
					{
						item = new SubMenuSelectionViewData
						{
							ButtonLocKey = "加入队伍",
							Callback = delegate
							{
								_PlaySound();
								SelectedRoleDatas.Add(ClickedNewRoleElement.Data);
								FreshCards();
							}
						};
						list.Add(item);
					}
					PrefabSingleton<UISubMenuPanel>.Instance.Open(list, new Vector3(element.transform.position.x + 12f, element.transform.position.y + 5f, element.transform.position.z), ETipAlignmentType.RightBottom, select: true, delegate
					{
					});
				}
			}
			else if(!isFinished)
			{

                if (!(ClickedNewRoleElement.Data is PartnerLibraryData))
                {
                    item = new SubMenuSelectionViewData
                    {
                        ButtonLocKey = "成为队长",
                        Callback = delegate
                        {
                            _PlaySound();
                            if (PrefabSingleton<UIInterludePanel>.Instance.InterludeCtrl.CheckRoleIsSave(ClickedNewRoleElement.Data.Key))
                            {
                                PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("角色正在进行幕间故事,无法进入模组", "确定", "取消", null, null);
                            }
                            else
                            {
                                if (SelectedRoleDatas.Count > 0)
                                {
                                    SelectedRoleDatas[0] = ClickedNewRoleElement.Data;
                                }
                                else
                                {
                                    SelectedRoleDatas.Add(ClickedNewRoleElement.Data);
                                }
                                FreshCards();
                            }
                        }
                    };
                    list.Add(item);
                }

                if (SelectedRoleDatas.Count > 0 && SelectedRoleDatas.Count < curModule.TeamCount)
				{
					item = new SubMenuSelectionViewData
					{
						ButtonLocKey = "加入队伍",
						Callback = delegate
						{
							_PlaySound();
							SelectedRoleDatas.Add(ClickedNewRoleElement.Data);
							FreshCards();
						}
					};
					list.Add(item);
				}
			}
		}
		else
		{
			item = new SubMenuSelectionViewData
			{
				ButtonLocKey = "_从列表中移除角色",
				Callback = delegate
				{
					_PlaySound();
					// _OnDeleteClick only shows the confirmation before returning, so FreshCards
					// runs before the player answers. The actual removal happens later in
					// OnDeleteRoleClicked, which rebuilds the cards again.
					_OnDeleteClick(element);
					FreshCards();
				}
			};
			list.Add(item);
		}
		PrefabSingleton<UISubMenuPanel>.Instance.Open(list, new Vector3(element.transform.position.x + 12f, element.transform.position.y + 5f, element.transform.position.z), ETipAlignmentType.RightBottom, select: true, delegate
		{
		});
	}
	
	/// <summary>
	/// Finished roles are stopped with a popup. If module save data exists, the player must confirm
	/// before the start-item panel opens.
	/// </summary>
	public async void OnMakeSureClick(RoleLibraryData data)
	{
		PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
		if (Singleton<HallWorld>.Instance.RoleFinishModuleCheck(data))
		{
			await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("角色通关此模组,无法进入");
			return;
		}
		// Exploration modules use one title key and every other module type uses the other.
		string title = (BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration) ? "额外道具" : "队长额外道具");
		if (Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData())
		{
			await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("开始新旅程提示", "确定", "取消", delegate
			{
				PrefabSingleton<UIGameStartGetItemPanel>.Instance.Open(data, EGameStartItemState.All, activeButton: true, title);
			}, delegate
			{
				PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
			});
		}
		else
		{
			PrefabSingleton<UIGameStartGetItemPanel>.Instance.Open(data, EGameStartItemState.All, activeButton: true, title);
		}
	}

	/// <summary>
	/// Re-checks finished state for CurRole before opening the save panel, so a menu entry built
	/// earlier cannot continue a module the role has since finished.
	/// </summary>
	public async void OnContinueModule()
	{
		PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
		// 安全检查：通关角色禁止继续存档中受阻的模组
		if (CurRole != null && Singleton<HallWorld>.Instance.RoleFinishModuleCheck(CurRole))
		{
			await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("角色通关此模组,无法进入");
			return;
		}
		PrefabSingleton<UISavePanel>.Instance.Open();
	}

	private async void _OnDeleteClick(UINewRoleCardElement element)
	{
		_PlaySound();
		await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("_从列表中移除角色确认", "确定", "取消", delegate
		{
			OnDeleteRoleClicked(element);
		}, delegate
		{
		});
	}

	/// <summary>
	/// Awaits Install before opening the info panel, so the panel receives a fully installed role.
	/// </summary>
	private async void _OnDesClick()
	{
		_PlaySound();
		Game.BattleRole role = new Game.BattleRole();
		role.Data = ClickedNewRoleElement.Data.BaseData;
		await ClickedNewRoleElement.Data.BaseData.Install(role);
		await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(role, ClickedNewRoleElement.Data);
	}

	/// <summary>
	/// Installs the role's BaseData into a throwaway BattleRole and reports whether a mythical item
	/// is set. The BattleRole is discarded afterwards.
	/// </summary>
	public bool IsCharactersMythicalItemSet(RoleLibraryData roleLibraryData)
	{
		Game.BattleRole battleRole = new Game.BattleRole();
		battleRole.Data = roleLibraryData.BaseData;
		roleLibraryData.BaseData.Install(battleRole);
		return battleRole.Data.IsSetMythicalItem();
    }

	/// <summary>
	/// An empty team is stopped here with a popup. Otherwise the awaited chain runs partner check,
	/// then mythical items, then career, then module entry, and any step can end it.
	/// </summary>
	public async void OnSaveClick()
	{
		_PlaySound();
        if (SelectedRoleDatas.Count == 0)
        {
			await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("空队伍进模组提示");
			return;
        }
		// 伙伴可用性检查
		await _PlayerAvailbleCheck();
    }

    /// <summary>
    /// Asks for confirmation only outside rule modules, when slots remain and more partners are
    /// unlocked than the team holds. Example: TeamCount 3, a team of 1 investigator and 2 unlocked
    /// partners gives remainingSlots 2 and 2 &gt; 0, so the prompt shows.
    /// </summary>
    private async Task _PlayerAvailbleCheck()
    {
        // 统计队伍中的伙伴数量
        int partnerCount = 0;
        foreach (var data in SelectedRoleDatas)
        {
            if (data is PartnerLibraryData)
            {
                partnerCount++;
            }
        }

        // 获取所有已解锁的伙伴
        var unlockedPartners = Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners
            .FindAll(o => o.Unlock);

        int unlockedPartnerCount = unlockedPartners?.Count ?? 0;

        // 计算队伍剩余空位
        int remainingSlots = BattleHelper.CurModule.TeamCount - SelectedRoleDatas.Count;

        bool isEnd = false;
		if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule) 
			&& remainingSlots > 0 && unlockedPartnerCount > partnerCount)
		{
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("队伍里还有伙伴的位置提示", "确定", "取消", delegate
            {

            }, delegate
            {
                // Only the cancel callback stops the chain. Confirming falls through to the
                // mythical-item check.
                isEnd = true;
            });
        }

        if (isEnd)
        {
            return;
        }
		await _MythicalItemCheck();
    }

	/// <summary>
	/// Partners are skipped. Each other member without a mythical item is installed and named. The
	/// first one found is the role opened if the player chooses to adjust instead of entering.
	/// </summary>
	private async Task _MythicalItemCheck()
	{
		List<string> list = new List<string>();
		bool allSet = true;
		int count = 0;
		Game.BattleRole firstRole = new Game.BattleRole();
		foreach (RoleLibraryData selectedRoleData in SelectedRoleDatas)
		{
			if (!(selectedRoleData is PartnerLibraryData) && !IsCharactersMythicalItemSet(selectedRoleData))
			{
				allSet = false;
				Game.BattleRole cur = new Game.BattleRole();
                cur.Data = selectedRoleData.BaseData;
				selectedRoleData.BaseData.Role = cur;
				cur.Install(false);
				list.Add(cur.Data.Name);
				if (count == 0)
				{
					firstRole = cur;
				}
				count++;
			}
		}
		if (allSet)
		{
			await _CheckCareerUnlockProcess();
		}
		else
		{
			// Joins the names with commas and drops the trailing one. Example: names A and B give
			// "A,B," and then "A,B".
			string text = string.Empty;
			foreach (string item in list)
			{
				text = text + item + ",";
			}
			if (text.EndsWith(","))
			{
				text = text.Substring(0, text.Length - 1);
			}
			string msg = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("空余的神话物品栏位进入模组提示", ""), text);
			await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(msg, "进入模组", "调整神话物品");
			// The panel's State is read after the awaited dialog. If it is neither Yes nor No,
			// nothing further happens.
			if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
			{
				await _CheckCareerUnlockProcess();
			}
			else if(PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
            {
				await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(firstRole, null, ENewCharacterInfoPanelShowType.None, true, ENewCharacterInfoSubPanelType.MythicalItem);
			}
		}
	}

	/// <summary>
	/// Follows the same pattern as the mythical-item check, but for roles with an unselected career
	/// unlock. Members whose BaseData is null count as complete. Choosing No opens the first
	/// flagged role on the career tab.
	/// </summary>
	private async Task _CheckCareerUnlockProcess()
	{
		List<string> list = new List<string>();
		bool allSelected = true;
		int count = 0;
		Game.BattleRole firstAdjustCareerRole = new Game.BattleRole();
		RoleLibraryData firstAdjustCareerLibRole = new RoleLibraryData();
		foreach (RoleLibraryData selectedRoleData in SelectedRoleDatas)
		{
			bool haveUnselectCareerUnlockData = selectedRoleData.BaseData != null && selectedRoleData.BaseData.HaveUnselectCareerUnlockData();
			if (haveUnselectCareerUnlockData)
			{
				allSelected = false;
				Game.BattleRole cur = new Game.BattleRole();
				cur.Data = selectedRoleData.BaseData;
				selectedRoleData.BaseData.Role = cur;
				cur.Install(false);
				list.Add(cur.Data.Name);
				if (count == 0)
				{
					firstAdjustCareerLibRole = selectedRoleData;
                    firstAdjustCareerRole = cur;
				}
				count++;
			}
		}
		if (allSelected)
		{
			await _EnterModule();
		}
		else
		{
			string text = string.Empty;
			foreach (string item in list)
			{
				text = text + item + ",";
			}
			if (text.EndsWith(","))
			{
				text = text.Substring(0, text.Length - 1);
			}
			string msg = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("未选择职业强化提示", ""), text);
			await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(msg, "进入模组", "职业强化");
			if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
			{
				await _EnterModule();
			}
			else if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
			{
				await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(firstAdjustCareerRole, firstAdjustCareerLibRole, 
                    ENewCharacterInfoPanelShowType.None, true, ENewCharacterInfoSubPanelType.Career);
			}
		}
	}

	/// <summary>
	/// Outside rule modules, a non-guide module goes through _OnRoleDecided. A guide module, or a
	/// missing module or config, enters directly through HallWorld.EnterModule and skips the leader
	/// checks.
	/// </summary>
	private async Task _EnterModule()
	{
        StoryModuleData curModule = Singleton<HallWorld>.Instance.GetCurrentModule();
        if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            if(curModule != null && curModule.Config != null && !curModule.Config.IsGuide)
			{
                _OnRoleDecided();
            }
			else
			{
                Singleton<HallWorld>.Instance.EnterModule();
            }
        }
        else
        {
			bool isEnd = false;
            // In rule modules, any team size other than 3 asks for confirmation, and cancelling
            // stops entry.
            if (SelectedRoleDatas.Count != 3)
			{
                // 规则模组的逻辑,3人模组开始新的游戏需要确认弹窗
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("开始新旅程人数提示", "确定", "取消", delegate
                {

                }, delegate
                {
                    isEnd = true;
                });
            }

			if(isEnd)
			{
				return;
			}

            _OnRoleDecided();


		}
    }
	
	/// <summary>
	/// Polls once per frame until any open confirm panel closes. Each dialog below then reads a
	/// State belonging to its own prompt, not to an earlier one.
	/// </summary>
	async void _OnRoleDecided()
	{
        while (PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen)
        {
            await new WaitForEndOfFrame();
        }

        RoleLibraryData currentRole = null;
        // The leader is always SelectedRoleDatas[0], and HallWorld's current role is set to it
        // before any check.
        if (SelectedRoleDatas.Count > 0)
		{
			currentRole = SelectedRoleDatas[0];
			Singleton<HallWorld>.Instance.FreshCurrentRole(currentRole.Key);
        }

		bool entryFlag = true;
		StoryModuleData moudle = BattleHelper.CurModule;
        if (currentRole != null && currentRole.BaseData != null 
		    && moudle != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            // In rule modules, a leader who left this module unfinished must pay to restart.
            // Example: a RestartRuleModuleCost of 50 becomes ChangeSpacePoint(-50). The module key
            // is cleared only if that call succeeds; if it fails, a popup shows and entry stops.
            if (currentRole.BaseData.NotFinishedRuleModule.Contains(moudle.Key))
			{
                string restartTip = string.Format(
                    Singleton<LocalizationHandler>.Instance.GetGlobalValue("规则模组再次进入模组提示", ""),
                    BattleConfig.Instance.RestartRuleModuleCost);

                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(restartTip, "确定", "取消", null, null, true, true, false);

                if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
                {
                    // 扣分
                    int cost = BattleConfig.Instance.RestartRuleModuleCost * (-1);
                    if (Singleton<HallWorld>.Instance.ChangeSpacePoint(cost))
                    {
                        currentRole.BaseData.NotFinishedRuleModule.Remove(moudle.Key);
                    }
                    else
                    {
                        await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("时空点数提示");
                        return;
                    }
                }
                else if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
                {
                    return;
                }
            }
        }

        // A leader with InterludeTimePoint above 0 is warned first, and answering No cancels
        // entry.
        if (currentRole != null && currentRole.BaseData != null && currentRole.BaseData.InterludeTimePoint > 0)
        {
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("幕间全部消耗提示", "确认", "取消", null, null, true, true, false);
            if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
            {
                return;
            }
        }

        if (entryFlag)
        {
			// The teammate list is cleared before refilling, so earlier attempts leave nothing
			// behind. Index 0 is skipped because the leader is passed separately to the start-item
			// panel.
			Singleton<HallWorld>.Instance.EnterModuleTeammateDatas.Clear();
			for (int i = 0; i < SelectedRoleDatas.Count; i++)
			{
				if (i != 0)
				{
					var libRole = SelectedRoleDatas[i];
					var battleRole = new MOD.EnterModuleTeammateData(
						libRole is PartnerLibraryData ? MOD.EEnterModuleTeammateType.Partner :
						MOD.EEnterModuleTeammateType.Investigator, libRole.Key, libRole.BaseData);
					Singleton<HallWorld>.Instance.EnterModuleTeammateDatas.Add(battleRole);
				}
			}
            string getItemTitle = BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration) ? "额外道具" : "队长额外道具";
            PrefabSingleton<UIGameStartGetItemPanel>.Instance.Open(currentRole, EGameStartItemState.All, activeButton: true, getItemTitle);
        }
    }

	/// <summary>
	/// Frames only the matching card and hides the enter-button frame. Passing null clears every
	/// card's frame, which OnSelectEnterMod relies on.
	/// </summary>
	public void ActiveElementFrame(UINewRoleCardElement element)
	{
		ActiveEnterFrame(active: false);
		for (int i = 0; i < RoleCardList.Count; i++)
		{
			UINewRoleCardElement ele = RoleCardList[i];
			ele.ActiveFrame(ele == element);
		}
	}

	/// <summary>
	/// Recomputes IsInTeam for every card by Key and clears every IsSelected flag before marking
	/// the given element. At most one card ends up selected.
	/// </summary>
	public void ChangeElementBG(UINewRoleCardElement element = null)
	{
		for (int i = 0; i < RoleCardList.Count; i++)
		{
			bool isInTeam = SelectedRoleDatas.Find((RoleLibraryData o) => o.Key == RoleCardList[i].Data.Key) != null;
			RoleCardList[i].IsInTeam = isInTeam;
			RoleCardList[i].IsSelected = false;
			RoleCardList[i].ChangeBG();
		}
		if (element != null)
		{
			element.IsSelected = true;
			element.ChangeBG();
		}
	}

	public void OnSelectEnterMod()
	{
		ActiveElementFrame(null);
		ActiveEnterFrame(active: true);
	}

	public void ActiveEnterFrame(bool active)
	{
		Image_Frame.gameObject.SetActive(active);
	}

	/// <summary>
	/// Removes the role, then keeps dropping the leading entry while it has finished the module,
	/// waiting one frame per pass. Example: after removal [A finished, B] becomes [B]. If every
	/// remaining role is finished, the list ends empty.
	/// </summary>
	public async Task OnDeleteRoleClicked(UINewRoleCardElement element)
	{
		if (element != null && element.Data != null)
		{
			SelectedRoleDatas.Remove(element.Data);

            if (SelectedRoleDatas.Count > 0)
            {
                bool removeFlag = false;
                do
                {
                    var firstData = SelectedRoleDatas[0];
                    // 检查是否已完成当前模块
                    if (Singleton<HallWorld>.Instance.RoleFinishModuleCheck(firstData))
                    {
                        SelectedRoleDatas.RemoveAt(0);
                        if (SelectedRoleDatas.Count == 0)
                        {
							// 所有角色均已完成,那么循环结束即可
							removeFlag = true;
                        }
                    }
                    else
                    {
                        // 找到可用角色，退出循环
                        removeFlag = true;
                    }
                    await new WaitForEndOfFrame();
                } while (!removeFlag);

            }
            FreshCards();
        }
    }

	public void Update()
	{
		// Keeps the enter button disabled while the team is empty, checked every frame.
		if (!(Button_EnterMod == null) && SelectedRoleDatas != null)
		{
			Button_EnterMod.interactable = SelectedRoleDatas.Count != 0;
		}
	}
	
	private void _PlaySound()
	{
		PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
	}

	/// <summary>
	/// Every child is found by a fixed hierarchy path. If a child is renamed or moved in the
	/// prefab, Find returns null and the following GetComponent call throws.
	/// </summary>
	protected override void Awake()
    {
        Pool_Role_Library = gameObject.transform.Find("Pool_Role_Library").GetComponent<FastPrefabPool>();
        Pool_Role_Selected = gameObject.transform.Find("Pool_Role_Selected").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_black = gameObject.transform.Find("Anim_Content/BG/Image_black").GetComponent<Image>();
        Button_Close = gameObject.transform.Find("Anim_Content/BG/Button_Close").GetComponent<Button>();
        Trans_Library = gameObject.transform.Find("Anim_Content/Trans_Library").GetComponent<Transform>();
        Text_RoleLibraryTitle = gameObject.transform.Find("Anim_Content/Trans_Library/Text_RoleLibraryTitle").GetComponent<Text>();
        ScrollView_Role = gameObject.transform.Find("Anim_Content/Trans_Library/RoleCard/ScrollView_Role").GetComponent<ScrollRect>();
        Trans_Selected = gameObject.transform.Find("Anim_Content/Trans_Selected").GetComponent<Transform>();
        Text_RoleSelectTitle = gameObject.transform.Find("Anim_Content/Trans_Selected/Text_RoleSelectTitle").GetComponent<Text>();
        Button_EnterMod = gameObject.transform.Find("Anim_Content/Trans_Selected/Button_EnterMod").GetComponent<Button>();
        Image_Frame = gameObject.transform.Find("Anim_Content/Trans_Selected/Button_EnterMod/Image_Frame").GetComponent<Image>();
        base.Awake();
    }
}
