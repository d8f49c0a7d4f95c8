/*
 * Shows the endings of story modules and lets the player choose which to inherit, in two modes
 * that share one set of pooled UI elements. In the creation mode, Open(StoryModuleData, ...) lists
 * one module's endings, and each is toggled in UICreateCharacterPanel through SetCurEnding and
 * OnEnterClick. In the library mode, Open(RoleLibraryData) builds one EndingData per module that
 * has real endings and shows a module list from FreshModule. OnModuleClick then lists that
 * module's real endings, and OnEnterButtonClick writes the choice into the role. Both modes draw
 * the chosen ending through Fresh, which needs _curEnding set first, and Clear and
 * _ClearEndingElement return pooled elements to their pools before new ones are allocated.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.UI;

    /// <summary>
    /// A prefab-backed singleton panel; Awake resolves every child reference by hierarchy path
    /// before the base setup runs.
    /// </summary>
    [AsyncLoadEnable(false)]
    [ResourceConfig("UI/Prefabs/UIModuleEndingPanel/UIModuleEndingPanel", false)]
    public class UIModuleEndingPanel : PrefabSingleton<UIModuleEndingPanel>
    {
        /// <summary>
        /// Set by either Open and cleared by Close; nothing in this class reads it, so it only
        /// reports state to other code.
        /// </summary>
        public bool IsOpen;
        /// <summary>
        /// Icons in the mythology section of the detail view; _ClearEndingElement recycles them
        /// into Pool_EndingMythology on each Fresh.
        /// </summary>
        public List<UIMythicalItemClearElement> EndingMythicalItemList = new List<UIMythicalItemClearElement>();
        /// <summary>
        /// Holds both great-old-one entries and highlight entries, because Fresh allocates both
        /// kinds from Pool_EndingHighlight.
        /// </summary>
        public List<UIEndingDesElement> EndingHighlightList = new List<UIEndingDesElement>();
        public List<UIEndingDesElement> EndingExpList = new List<UIEndingDesElement>();
        public List<UIEndingDesElement> EndingTraitList = new List<UIEndingDesElement>();
        public List<UIEndingDesElement> EndingMagicList = new List<UIEndingDesElement>();
        /// <summary>
        /// Rows of the ending list on the left; their select callback is SetCurEnding in creation
        /// mode and ActiveElementFrame in library mode.
        /// </summary>
        public List<UIModuleEndingElement> EndingElements = new List<UIModuleEndingElement>();
        /// <summary>
        /// Rows of the module chooser, rebuilt from scratch on each FreshModule call.
        /// </summary>
        public List<UIModuleInheritElement> ModuleElements = new List<UIModuleInheritElement>();
        /// <summary>
        /// One record per module with at least one real ending, where Ending is null until the role
        /// has inherited an ending from that module; it is built in the library Open and written by
        /// OnEnterButtonClick.
        /// </summary>
        public List<EndingData> EndingDatas = new List<EndingData>();
        /// <summary>
        /// When true, Escape always closes the panel instead of stepping back to the module
        /// chooser.
        /// </summary>
        private bool _isClear;
        /// <summary>
        /// The role being edited in library mode; OnEnterButtonClick and FreshModule read it, and
        /// it is not cleared on Close.
        /// </summary>
        private RoleLibraryData _curLibRole;
        /// <summary>
        /// The ending whose details are shown and that the enter button acts on; the creation and
        /// library handlers both set it before calling Fresh.
        /// </summary>
        private ModuleEndingData _curEnding;
        /// <summary>
        /// Description Text items allocated by Fresh, kept so they can be returned to Pool_Text on
        /// the next refresh.
        /// </summary>
        private List<Text> _endingDesList = new List<Text>();
        public FastPrefabPool Pool_Ending;
        public FastPrefabPool Pool_EndingMythology;
        public FastPrefabPool Pool_Trait;
        public FastPrefabPool Pool_EndingHighlight;
        public FastPrefabPool Pool_EndingExperiences;
        public FastPrefabPool Pool_EndingMagic;
        public FastPrefabPool Pool_Module;
        public FastPrefabPool Pool_Text;
        public Animator Anim_Content;
        public Transform Trans_Mask;
        public Transform Trans_Info;
        public ScrollRect ScrollView_Ending;
        public Transform Trans_EndingMythical;
        public Transform Trans_Des;
        public Text Text_EndingTitle;
        public ScrollRect ScrollView_Des;
        public Image Image_DesFrame;
        public Transform Trans_EndingTraits;
        public Transform Trans_EndingHighLight;
        public Transform Trans_EndingExperience;
        public Transform Trans_EndingMagic;
        public Button Button_Enter;
        public Image Image_EnterFrame;
        public Text Text_ButtonEnter;
        public Button Button_Return;
        public Transform Trans_ModuleChoose;
        public ScrollRect ScrollView_ModuleInherit;
        /// <summary>
        /// The enter button starts bound to the creation handler; the library Open rebinds it to
        /// OnEnterButtonClick.
        /// </summary>
        protected override void Initialize()
        {
            Button_Return.onClick.RemoveAllListeners();
            Button_Return.onClick.AddListener(() => { OnKeyDownEscape(); });
            Button_Enter.onClick.RemoveAllListeners();
            Button_Enter.onClick.AddListener(() => { OnEnterClick(); });
        }

        protected override void Uninitialize()
        {
        }

        public void OnKeyDownEscape()
        {
            // Inside the ending detail view this steps back to the rebuilt module list; otherwise,
            // or when _isClear is set, the panel closes.
            if (!_isClear && Trans_Info.gameObject.activeInHierarchy)
            {
                Trans_Info.gameObject.SetActive(false);
                FreshModule();
                Trans_ModuleChoose.gameObject.SetActive(true);
            }
            else Close();
        }

        /// <summary>
        /// Creation-mode entry point: nothing changes if the module has no endings, so a previously
        /// shown panel keeps its state.
        /// </summary>
        public void Open(StoryModuleData module, bool isCreate = false, bool isClear = false)
        {
            if (module == null || module.Endings == null
                               || module.Endings.Count == 0)
            {
                return;
            }

            // Escape reads this flag later, so it is set before anything else changes.
            _isClear = isClear;
            Trans_Info.gameObject.SetActive(true);
            Trans_ModuleChoose.gameObject.SetActive(false);

            IsOpen = true;
            List<ModuleEndingData> endings = new List<ModuleEndingData>();
            // Works on a copy so the filtering below never removes endings from module.Endings
            // itself.
            endings.AddRange(module.Endings);
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
            Button_Enter.gameObject.SetActive(isCreate);
            // The library Open may have left OnEnterButtonClick bound here, so the creation
            // handler is bound again.
            Button_Enter.onClick.RemoveAllListeners();
            Button_Enter.onClick.AddListener(() => { OnEnterClick(); });
            // Recycles rows from a previous opening before new ones are allocated, so rows never
            // pile up across openings.
            Clear();
            if (isCreate)
            {
                // Runs backwards so removing an item does not shift an unvisited index; for
                // example, with endings [real, fake, fake] the index goes 2, 1, 0 and both fakes
                // are removed.
                for (int i = endings.Count - 1; i >= 0; i--)
                {
                    ModuleEndingData data = endings[i];
                    if (!data.IsReal)
                    {
                        endings.Remove(data);
                    }
                }
            }

            for (int i = 0; i < endings.Count; i++)
            {
                var ele = Pool_Ending.Alloc<UIModuleEndingElement>();
                // No click callback is passed; selecting a row goes through SetCurEnding, and the
                // final flag marks endings the character panel has already added.
                ele.Fresh(endings[i], SetCurEnding, null, ScrollView_Ending,
                    PrefabSingleton<UICreateCharacterPanel>.Instance.EndingCheck(endings[i]));
                EndingElements.Add(ele);
            }

            // Reset so that, if no row is selected below, a stale ending from an earlier opening
            // is not acted on.
            _curEnding = null;
            if (endings != null && endings.Count > 0 && EndingElements.Count > 0)
            {
                // Selecting the first row fills the detail view and sets the button label right
                // away.
                SetCurEnding(EndingElements[0]);
            }

            Anim_Content.gameObject.SetActive(true);
        }

        public void Close()
        {
            // A tip panel opened from this view is closed along with it.
            if (PrefabSingleton<UIDetailedTipPanel>.HasInstance)
                PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
            IsOpen = false;
            Anim_Content.gameObject.SetActive(false);
            // Puts the button label back to the default key used by OnEndingClick and the first
            // branch of SetCurEnding.
            SetEnterText("继承结局");
            Clear();
        }

        /// <summary>
        /// Library-mode entry point: it records which ending, if any, the role already carries for
        /// each module, then shows the module chooser first.
        /// </summary>
        public void Open(RoleLibraryData libraryData)
        {
            _isClear = false;
            Clear();

            IsOpen = true;
            _curLibRole = libraryData;
            Button_Enter.gameObject.SetActive(true);
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
            // A new list is built here, so records from an earlier role never carry over.
            EndingDatas = new List<EndingData>();
            Trans_Info.gameObject.SetActive(false);
            Trans_ModuleChoose.gameObject.SetActive(true);
            for (int i = 0; i < Singleton<HallWorld>.Instance.AllModules.Count; i++)
            {
                var module = Singleton<HallWorld>.Instance.AllModules[i];
                if (module.Endings == null || module.Endings.Count == 0) continue;
                // Modules whose endings are all unreal get no record; OnModuleClick and
                // OnEnterButtonClick treat a missing record as nothing to inherit.
                List<ModuleEndingData> dataList = module.Endings.FindAll(o => o.IsReal);
                if (dataList == null || dataList.Count == 0) continue;
                EndingData data = new EndingData();
                ModuleExperienceData tmpEnding =
                    _curLibRole.Experiences.Find(o => o.ModuleKey == module.Key);
                if (tmpEnding != null && tmpEnding.Data != null)
                {
                    // Stores the module's own ending object, matched by EndingKey among all of the
                    // module's endings; an unmatched key leaves Ending null, so the module reads
                    // as not inherited.
                    data.Ending = module.Endings.Find(o => o.EndingKey == tmpEnding.Data.EndingKey);
                }

                data.ModuleKey = module.Key;
                EndingDatas.Add(data);
            }

            // FreshModule reads EndingDatas to label each module, so it must run after the loop
            // above.
            FreshModule();
            // This replaces the OnEnterClick handler bound in Initialize. The creation Open binds
            // OnEnterClick again.
            Button_Enter.onClick.RemoveAllListeners();
            Button_Enter.onClick.AddListener(OnEnterButtonClick);
            Anim_Content.gameObject.SetActive(true);
        }

        /// <summary>
        /// Rebuilds the module chooser. A partner's own module is skipped, as are guide modules and
        /// modules without a real ending. Each row is labelled with the inherited ending's name, or
        /// with the default key when no ending is recorded.
        /// </summary>
        public void FreshModule()
        {
            ModuleElements.ForEach(o => { Pool_Module.Recycle(o.transform); });
            ModuleElements.Clear();

            for (int i = 0; i < Singleton<HallWorld>.Instance.AllModules.Count; i++)
            {
                var module = Singleton<HallWorld>.Instance.AllModules[i];
                // A partner cannot inherit from the module it belongs to, so that module is not
                // listed.
                if (_curLibRole != null && _curLibRole is PartnerLibraryData &&
                    (_curLibRole as PartnerLibraryData).ModuleKey == module.Key) continue;
                if (module.IsGuide || module.Endings == null || module.Endings.Count == 0) continue;
                if (module.Endings.FindAll(o => o.IsReal).Count == 0) continue;
                var ele = Pool_Module.Alloc<UIModuleInheritElement>();
                LocalizationKeyData data = new LocalizationKeyData()
                {
                    TarKey = "未继承",
                    InputText = "未继承"
                };
                // Modules with no record, or with a record whose Ending is null, keep the default
                // label.
                var endingData = EndingDatas.Find(o => o.ModuleKey == module.Key);
                if (endingData != null && endingData.Ending != null)
                {
                    data = endingData.Ending.NameKeyData;
                }

                // OnModuleClick opens the module's endings, and OnElementSelect moves the
                // highlight frame.
                ele.Fresh(module, OnModuleClick, OnElementSelect, ScrollView_ModuleInherit, data);
                ModuleElements.Add(ele);
            }
        }

        /// <summary>
        /// Turns the frame on for the given row only, so at most one module row is highlighted.
        /// </summary>
        public void OnElementSelect(UIModuleInheritElement element)
        {
            foreach (var moduleElement in ModuleElements)
            {
                moduleElement.ActiveFrame(moduleElement == element);
            }
        }

        /// <summary>
        /// Replaces the ending list with this module's real endings, shows the first one, and
        /// switches from the chooser to the detail view.
        /// </summary>
        public void OnModuleClick(StoryModuleData module)
        {
            Trans_ModuleChoose.gameObject.SetActive(false);
            // Unlike Clear, these rows are recycled without having their Clear called first.
            EndingElements.ForEach(o => { Pool_Ending.Recycle(o.transform); });
            EndingElements.Clear();
            for (int i = 0; i < module.Endings.Count; i++)
            {
                var data = module.Endings[i];
                if (data.IsReal)
                {
                    var element = Pool_Ending.Alloc<UIModuleEndingElement>();
                    // ActiveElementFrame only moves the frame, and OnEndingClick sets _curEnding
                    // and redraws; EndingCheck marks the ending the role already inherited.
                    element.Fresh(data, ActiveElementFrame, OnEndingClick, ScrollView_Ending, EndingCheck(data));
                    EndingElements.Add(element);
                }
            }

            for (int i = 0; i < module.Endings.Count; i++)
            {
                var data = module.Endings[i];
                if (data.IsReal)
                {
                    // Shows the first real ending without moving a row frame; the loop above only
                    // allocates rows, so this second pass picks the ending to show.
                    OnEndingClick(data);
                    break;
                }
            }

            // The button shows only while the module's record has no ending, so once an ending is
            // inherited from a module it cannot be swapped here. A module without a record also
            // hides it.
            Button_Enter.gameObject.SetActive(EndingDatas.Find(o => o.ModuleKey == module.Key && o.Ending == null) !=
                                              null);
            Trans_Info.gameObject.SetActive(true);
        }

        /// <summary>
        /// True when EndingDatas records exactly this ending, matched by both ModuleKey and
        /// EndingKey, as the inherited one for its module.
        /// </summary>
        public bool EndingCheck(ModuleEndingData endingData)
        {
            return EndingDatas.Find(o => o.ModuleKey == endingData.ModuleKey && o.Ending != null &&
                                         o.Ending.EndingKey == endingData.EndingKey) != null;
        }

        /// <summary>
        /// Commits the shown ending for its module, then rebuilds the role's experiences from every
        /// recorded ending and not only the new one, because all of them are stripped first.
        /// </summary>
        public void OnEnterButtonClick()
        {
            if (_curEnding == null)
            {
                return;
            }

            EndingData data =
                EndingDatas.Find(o => o.ModuleKey == _curEnding.ModuleKey);
            // Returns early if the module of the shown ending has no record.
            if (data == null)
            {
                return;
            }

            // An already inherited module keeps its ending, and the rebuild below still runs; only
            // a first inheritance stores a clone and sets the interlude time point.
            if (data.Ending == null)
            {
                data.Ending = GameHelper.Clone(_curEnding);
                _curLibRole.BaseData.SetInterludeTimePoint(BattleConfig.Instance.InterludeRecoverTime, false);
            }

            // Iterates backwards because items are removed while looping. A partner keeps only the
            // experience of its own module, and any other role loses every experience.
            for (int i = _curLibRole.Experiences.Count - 1; i >= 0; i--)
            {
                ModuleExperienceData experienceData = _curLibRole.Experiences[i];
                if (_curLibRole is PartnerLibraryData)
                {
                    PartnerLibraryData partnerData = _curLibRole as PartnerLibraryData;
                    if (experienceData.ModuleKey != partnerData.ModuleKey)
                    {
                        _curLibRole.Experiences.Remove(experienceData);
                    }
                }
                else
                    _curLibRole.Experiences.Remove(experienceData);
            }

            // The role's BaseData and a new BattleRole are linked both ways before traits and
            // magic skills are added through them below.
            Game.BattleRole role = new Game.BattleRole();
            _curLibRole.BaseData.Role = role;
            role.Data = _curLibRole.BaseData;
            for (int i = 0; i < EndingDatas.Count; i++)
            {
                var item = EndingDatas[i];
                if (item.Ending != null)
                {
                    ModuleEndingData itemData = item.Ending;
                    EndingExperienceData experienceData = new EndingExperienceData();
                    experienceData.Create(itemData.EndingKey, itemData.NameKeyData, itemData.DesKeyDataList,
                        itemData.SpacePoint, itemData.MythologiyList, itemData.ItemPoint,
                        itemData.ClueList, itemData.HighLightList, itemData.TraitList, itemData.GreatOldOnesList,
                        itemData.IsReal, itemData.Name, itemData.DesList, itemData.GetMagicList);
                    // Partners get the experience, traits and magic skills added here one by one,
                    // while other roles hand the whole ending to InheritExperience.
                    if (_curLibRole is PartnerLibraryData)
                    {
                        _curLibRole.AddExperience(item.ModuleKey, experienceData);
                        for (int j = 0; j < itemData.TraitList.Count; j++)
                            TraitHelper.AddTrait(_curLibRole.BaseData, itemData.TraitList[j]);
                        for (int j = 0; j < itemData.GetMagicList.Count; j++)
                        {
                            int magicId = itemData.GetMagicList[j];
                            // Each skill is added with the source key taken from the string form
                            // of the ending's hash code.
                            role.AddMagicSkill(magicId, itemData.GetHashCode().ToString());
                        }
                    }
                    else
                        _curLibRole.InheritExperience(itemData);
                }
            }

            // Refreshes the marker on each listed ending by the same ModuleKey and EndingKey match
            // that EndingCheck uses, so the new choice shows at once.
            for (int i = 0; i < EndingElements.Count; i++)
            {
                var ele = EndingElements[i];
                ModuleEndingData endingData = ele.Data;
                bool isSelect =
                    EndingDatas.Find(o => o.ModuleKey == endingData.ModuleKey && o.Ending != null &&
                                          o.Ending.EndingKey == endingData.EndingKey) != null;
                ele.ActiveSelect(isSelect);
            }

            // Hides the button after a commit, which agrees with OnModuleClick hiding it for
            // modules that already have an ending.
            Button_Enter.gameObject.SetActive(false);
            Singleton<HallWorld>.Instance.FreshRoleCareerUnlockRecord(_curLibRole);
        }

        /// <summary>
        /// Library-mode selection callback: it sets the target for OnEnterButtonClick and redraws
        /// the details, always with the default label.
        /// </summary>
        public void OnEndingClick(ModuleEndingData data)
        {
            _curEnding = data;
            SetEnterText("继承结局");
            Fresh(data);
        }

        /// <summary>
        /// Creation-mode selection callback: the label shows the cancel key when
        /// UICreateCharacterPanel already holds this ending and the default key when it does not.
        /// </summary>
        public void SetCurEnding(UIModuleEndingElement element)
        {
            _curEnding = element.Data;
            string text = "继承结局";
            if (PrefabSingleton<UICreateCharacterPanel>.Instance.EndingCheck(_curEnding))
            {
                text = "取消继承";
            }

            SetEnterText(text);
            ActiveElementFrame(element);
            // Guards against a row whose Data is null, because Fresh reads members of the ending
            // without checking.
            if (_curEnding != null)
            {
                Fresh(_curEnding);
            }
        }

        /// <summary>
        /// Adds the shown ending to the character panel, or removes it, then updates every row's
        /// select marker from that panel's state.
        /// </summary>
        public void OnEnterClick()
        {
            PrefabSingleton<UICreateCharacterPanel>.Instance.AddReduceEnding(_curEnding);
            for (int i = 0; i < EndingElements.Count; i++)
            {
                EndingElements[i]
                    .ActiveSelect(
                        PrefabSingleton<UICreateCharacterPanel>.Instance.EndingCheck(EndingElements[i].Data));
            }
        }

        /// <summary>
        /// Returns every detail-view item to the pool it came from, calling Clear on each
        /// description element first; Fresh calls this before it allocates so items do not pile up.
        /// </summary>
        private void _ClearEndingElement()
        {
            EndingMythicalItemList.ForEach(o => { Pool_EndingMythology.Recycle(o.transform); });
            EndingMythicalItemList.Clear();
            EndingHighlightList.ForEach(o =>
            {
                o.Clear();
                Pool_EndingHighlight.Recycle(o.transform);
            });
            EndingHighlightList.Clear();
            EndingExpList.ForEach(o =>
            {
                o.Clear();
                Pool_EndingExperiences.Recycle(o.transform);
            });
            EndingExpList.Clear();
            EndingTraitList.ForEach(o =>
            {
                o.Clear();
                Pool_Trait.Recycle(o.transform);
            });
            EndingTraitList.Clear();
            EndingMagicList.ForEach(o =>
            {
                o.Clear();
                Pool_EndingMagic.Recycle(o.transform);
            });
            EndingMagicList.Clear();
            _endingDesList.ForEach(o => { Pool_Text.Recycle(o.transform); });
            _endingDesList.Clear();
        }

        /// <summary>
        /// Recycles the ending rows as well as the detail items, and is used when the panel opens
        /// or closes.
        /// </summary>
        private void Clear()
        {
            EndingElements.ForEach(o =>
            {
                o.Clear();
                Pool_Ending.Recycle(o.transform);
            });
            EndingElements.Clear();
            _ClearEndingElement();
        }

        /// <summary>
        /// Redraws the detail view for one ending. Each section is filled from the pools and then
        /// shown only if its source list is not empty.
        /// </summary>
        public void Fresh(ModuleEndingData ending)
        {
            ActiveEnterFrame(false);
            _ClearEndingElement();

            // An ending without a name keeps the title that was shown before.
            if (ending.NameKeyData != null && !string.IsNullOrEmpty(ending.NameKeyData.InputText))
            {
                GameHelper.SetLocalization(Text_EndingTitle, ending.NameKeyData);
            }

            // DesKeyDataList takes priority; DesList is used only when the key list is null, so an
            // empty key list shows no description at all.
            if (ending.DesKeyDataList != null)
            {
                for (int i = 0; i < ending.DesKeyDataList.Count; i++)
                {
                    Text text = Pool_Text.Alloc<Text>();
                    GameHelper.SetLocalization(text, ending.DesKeyDataList[i]);
                    _endingDesList.Add(text);
                }
            }
            else if (ending.DesList != null)
            {
                for (int i = 0; i < ending.DesList.Count; i++)
                {
                    Text text = Pool_Text.Alloc<Text>();
                    GameHelper.SetLocalization(text, ending.DesList[i]);
                    _endingDesList.Add(text);
                }
            }

            List<int> mythologiesList = ending.MythologiyList;
            Trans_EndingMythical.gameObject.SetActive(mythologiesList.Count != 0);
            for (int i = 0; i < mythologiesList.Count; i++)
            {
                UIMythicalItemClearElement itemClear = Pool_EndingMythology.Alloc<UIMythicalItemClearElement>();
                itemClear.FreshIcon(mythologiesList[i]);
                EndingMythicalItemList.Add(itemClear);
            }

            // Great old ones share the highlight pool and list with achievements, and IDs that the
            // factory does not find are skipped.
            for (int i = 0; i < ending.GreatOldOnesList.Count; i++)
            {
                var data = Singleton<ResManager>.Instance.CharaFactory.Find(ending.GreatOldOnesList[i]);
                if (data != null)
                {
                    UIEndingDesElement ele = Pool_EndingHighlight.Alloc<UIEndingDesElement>();
                    ele.Fresh(data);
                    EndingHighlightList.Add(ele);
                }
            }

            for (int i = 0; i < ending.HighLightList.Count; i++)
            {
                var data = Singleton<ResManager>.Instance.AchievementFactory.Find(ending.HighLightList[i]);
                if (data != null)
                {
                    UIEndingDesElement ele = Pool_EndingHighlight.Alloc<UIEndingDesElement>();
                    ele.Fresh(data);
                    EndingHighlightList.Add(ele);
                }
            }

            // Section visibility follows only HighLightList, so an ending that has great old ones
            // but no highlights keeps this section hidden.
            Trans_EndingHighLight.gameObject.SetActive(ending.HighLightList.Count != 0);

            for (int i = 0; i < ending.ClueList.Count; i++)
            {
                UIEndingDesElement ele = Pool_EndingExperiences.Alloc<UIEndingDesElement>();
                GetClueRecord data = ending.ClueList[i];
                ele.Fresh(data);
                EndingExpList.Add(ele);
            }

            Trans_EndingExperience.gameObject.SetActive(ending.ClueList.Count != 0);

            // The trait lookup result is passed to the element as it is, without the found check
            // used for highlights.
            for (int i = 0; i < ending.TraitList.Count; i++)
            {
                var data = Singleton<ResManager>.Instance.TraitFactory.Find(ending.TraitList[i]);
                UIEndingDesElement ele = Pool_Trait.Alloc<UIEndingDesElement>();
                ele.Fresh(data);
                EndingTraitList.Add(ele);
            }

            Trans_EndingTraits.gameObject.SetActive(ending.TraitList.Count != 0);
            for (int i = 0; i < ending.GetMagicList.Count; i++)
            {
                var magicId = ending.GetMagicList[i];
                // Finds the skill definition whose Id matches, and the result is passed on as it
                // is.
                var data = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == magicId);
                UIEndingDesElement ele = Pool_EndingMagic.Alloc<UIEndingDesElement>();
                ele.Fresh(data);
                EndingMagicList.Add(ele);
            }

            Trans_EndingMagic.gameObject.SetActive(ending.GetMagicList.Count != 0);
        }

        /// <summary>
        /// Sets the enter label through localization, using one of the keys passed by the handlers
        /// above.
        /// </summary>
        public void SetEnterText(string buttonKey)
        {
            GameHelper.SetLocalization(Text_ButtonEnter, buttonKey);
        }

        /// <summary>
        /// Turns on the frame of the matching row only; a row not in the list leaves every frame
        /// off.
        /// </summary>
        public void ActiveElementFrame(UIModuleEndingElement element)
        {
            for (int i = 0; i < EndingElements.Count; i++)
            {
                EndingElements[i].ActiveFrame(EndingElements[i] == element);
            }
        }

        public void ActiveEnterFrame(bool active)
        {
            Image_EnterFrame.gameObject.SetActive(active);
        }

        public void ActiveDesFrame(bool active)
        {
            Image_DesFrame.gameObject.SetActive(active);
        }

        /// <summary>
        /// Moves the description scroll view by a step of 10, and OnScrollDown uses the same step
        /// negated.
        /// </summary>
        public void OnScrollUp()
        {
            UIHelper.OnScrollRectMove(ScrollView_Des, 10f);
        }

        public void OnScrollDown()
        {
            UIHelper.OnScrollRectMove(ScrollView_Des, -10f);
        }

        /// <summary>
        /// Every reference is found by a fixed child path, so renaming or moving a node in the
        /// prefab leaves that field without a valid object.
        /// </summary>
        protected override void Awake()
        {
            this.Pool_Ending = this.gameObject.transform.Find("Pool_Ending").GetComponent<FastPrefabPool>();
            this.Pool_EndingMythology = this.gameObject.transform.Find("Pool_EndingMythology")
                .GetComponent<FastPrefabPool>();
            this.Pool_Trait = this.gameObject.transform.Find("Pool_Trait").GetComponent<FastPrefabPool>();
            this.Pool_EndingHighlight = this.gameObject.transform.Find("Pool_EndingHighlight")
                .GetComponent<FastPrefabPool>();
            this.Pool_EndingExperiences = this.gameObject.transform.Find("Pool_EndingExperiences")
                .GetComponent<FastPrefabPool>();
            this.Pool_EndingMagic = this.gameObject.transform.Find("Pool_EndingMagic").GetComponent<FastPrefabPool>();
            this.Pool_Module = this.gameObject.transform.Find("Pool_Module").GetComponent<FastPrefabPool>();
            this.Pool_Text = this.gameObject.transform.Find("Pool_Text").GetComponent<FastPrefabPool>();
            this.Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
            this.Trans_Mask = this.gameObject.transform.Find("Anim_Content/Trans_Mask").GetComponent<Transform>();
            this.Trans_ModuleChoose = this.gameObject.transform.Find("Anim_Content/Trans_ModuleChoose")
                .GetComponent<Transform>();
            this.ScrollView_ModuleInherit = this.gameObject.transform
                .Find("Anim_Content/Trans_ModuleChoose/ScrollView_ModuleInherit").GetComponent<ScrollRect>();
            this.Trans_Info = this.gameObject.transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
            this.ScrollView_Ending = this.gameObject.transform.Find("Anim_Content/Trans_Info/Left/ScrollView_Ending")
                .GetComponent<ScrollRect>();
            this.Trans_Des = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_Des")
                .GetComponent<Transform>();
            this.Text_EndingTitle = this.gameObject.transform
                .Find(
                    "Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_Des/Title/Text_EndingTitle")
                .GetComponent<Text>();
            this.ScrollView_Des = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_Des/ScrollView_Des")
                .GetComponent<ScrollRect>();
            this.Image_DesFrame = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_Des/Image_DesFrame")
                .GetComponent<Image>();
            this.Trans_EndingMythical = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_EndingMythical")
                .GetComponent<Transform>();
            this.Trans_EndingTraits = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_EndingTraits")
                .GetComponent<Transform>();
            this.Trans_EndingHighLight = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_EndingHighLight")
                .GetComponent<Transform>();
            this.Trans_EndingExperience = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_EndingExperience")
                .GetComponent<Transform>();
            this.Trans_EndingMagic = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Scroll View/Viewport/Content/Trans_EndingMagic")
                .GetComponent<Transform>();
            this.Button_Enter = this.gameObject.transform.Find("Anim_Content/Trans_Info/Right/Button_Enter")
                .GetComponent<Button>();
            this.Image_EnterFrame = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Button_Enter/Image_EnterFrame").GetComponent<Image>();
            this.Text_ButtonEnter = this.gameObject.transform
                .Find("Anim_Content/Trans_Info/Right/Button_Enter/Text_ButtonEnter").GetComponent<Text>();
            this.Button_Return = this.gameObject.transform.Find("Anim_Content/Button_Return").GetComponent<Button>();
            // Runs last so that anything the base setup does sees all the references above already
            // assigned, including the buttons that Initialize binds.
            base.Awake();
        }
    }
