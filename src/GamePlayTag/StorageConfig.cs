/*
 * Opens a storage box panel whose contents can depend on a one-time check. The check can be a
 * skill or attribute roll, optionally skipped when the hero holds a listed item. The outcome is
 * saved in a per-element record under a key built from the tag key. Later openings reuse it
 * without rolling again or repeating the after-open effects. CheckCreatOption can hide the
 * interaction once the default storage is emptied. The obsolete-read properties wrap the
 * serialized BaseOption fields as IOptionFunction.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayTag
{
    [LabelText("储藏箱")]
    public class StorageConfig : BaseTagConfig
    {
        /// <summary>
        /// When set, CheckCreatOption hides the interaction once the default storage is empty. It
        /// also hides it when no items remain and every gold token has already been taken out.
        /// </summary>
        [LabelText("清空关闭交互")]
        public bool ClearCloseEnter;

        [LabelText("开箱属性检定")]
        [ShowIf("@CheckSkill == EExploreSkill.None")]
        [TabGroup("扩展", false, 0)]
        public EHeroAttribute CheckAttr;

        [LabelText("开箱技能检定")]
        [ShowIf("@CheckAttr == EHeroAttribute.None")]
        [TabGroup("扩展", false, 0)]
        public EExploreSkill CheckSkill;

        [LabelText("开箱道具检测")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [TabGroup("扩展", false, 0)]
        public List<int> CheckItems = new List<int>();

        [LabelText("开箱前触发效果")]
        [TabGroup("扩展", false, 0)]
        public BaseOption ConfigFirstOpt;

        /// <summary>
        /// The setter stores null for a null value, and also for any value that is not a
        /// BaseOption, because it uses an as cast.
        /// </summary>
        [ObsoleteRead]
        public IOptionFunction FirstOpt
        {
            get => ConfigFirstOpt;
            set
            {
                if (value == null)
                {
                    ConfigFirstOpt = null;
                    return;
                }

                ConfigFirstOpt = value as BaseOption;
            }
        }

        [ShowIf("@!(CheckSkill== EExploreSkill.None&&CheckAttr == EHeroAttribute.None&&(CheckItems==null||CheckItems.Count==0))")]
        [LabelText("成功箱子-开箱后效果")]
        [TabGroup("扩展", false, 0)]
        public BaseOption ConfigSuccessOpt;

        [ObsoleteRead]
        public IOptionFunction SuccessOpt
        {
            get => ConfigSuccessOpt;
            set
            {
                if (value == null)
                {
                    ConfigSuccessOpt = null;
                    return;
                }

                ConfigSuccessOpt = value as BaseOption;
            }
        }

        [ShowIf("@!(CheckSkill== EExploreSkill.None&&CheckAttr == EHeroAttribute.None&&(CheckItems==null||CheckItems.Count==0))")]
        [LabelText("默认箱子-开箱后效果")]
        [TabGroup("基础", false, 0)]
        public BaseOption ConfigFailOpt;

        [ObsoleteRead]
        public IOptionFunction FailOpt
        {
            get => ConfigFailOpt;
            set
            {
                if (value == null)
                {
                    ConfigFailOpt = null;
                    return;
                }

                ConfigFailOpt = value as BaseOption;
            }
        }

        [ShowIf("@!(CheckSkill== EExploreSkill.None&&CheckAttr == EHeroAttribute.None&&(CheckItems==null||CheckItems.Count==0))")]
        [LabelText("成功箱子-贮藏道具")]
        [TabGroup("扩展", false, 0)]
        public ItemStorageData SuccessStorage = new ItemStorageData();

        [LabelText("默认箱子-贮藏道具")]
        [TabGroup("基础", false, 0)]
        public ItemStorageData DefaultStorage = new ItemStorageData();

        public StorageConfig()
        {
            IsNoAwakeOpen = true;
            IsDouble = true;
        }

        public override string GetTagActionName()
        {
            return Singleton<LocalizationHandler>.Instance.GetGlobalValue("查看", "");
        }

        public override TextParamPlotViewData GetTagActionKey()
        {
            TextParamPlotViewData data = new TextParamPlotViewData();
            data.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "查看"
            };
            return data;
        }


        /// <summary>
        /// Items are read from the record data of the element's node, while taken-out items and
        /// gold are read from the element's own record data. Example: golds with token ids 5 and 7
        /// and taken-out ids [5, 7] hide the option. Taken-out ids [5] keep it, because token 7 has
        /// not been taken.
        /// </summary>
        public override bool CheckCreatOption(MOD_Entity_BaseUnit element)
        {
            if (ClearCloseEnter && DefaultStorage != null)
            {
                string editorId = _GetTagKey();
                List<int> takeOutItems = DefaultStorage.GetTakeOutItems(element.CurrentRecordData, editorId);
                List<MOD_Dynamic_Item> storageItems =
                    DefaultStorage.GetAllStorageItem(element.Node.CurrentRecordData, editorId);
                List<TokenData> goldItems = DefaultStorage.GetAllGold(element.CurrentRecordData, editorId);

                if (storageItems.Count <= 0 && goldItems.Count <= 0)
                {
                    return false;
                }

                if (storageItems.Count <= 0 && goldItems.Count > 0 && takeOutItems.Count > 0)
                {
                    bool hasNeedItem = false;
                    for (int i = 0; i < goldItems.Count; i++)
                    {
                        if (takeOutItems.Contains(goldItems[i].GetTokenId()) == false)
                        {
                            hasNeedItem = true;
                            break;
                        }
                    }

                    if (hasNeedItem == false)
                    {
                        return false;
                    }
                }
            }

            return base.CheckCreatOption(element);
        }

        public override async Task TagRun(MOD_Entity_BaseUnit element)
        {
            if (element == null)
            {
                await TagOver(element);
                return;
            }
            //执行打开宝箱前触发效果
            if (FirstOpt != null)
            {
                await FirstOpt.Enter(element, true);
            }

            await base.TagRun(element);
            // The record key includes the tag key, so each storage tag on an element keeps its own
            // saved result.
            string resultKey = $"RollResult{_GetTagKey()}";
            MapRecordValue mapResult = RecordHelper.LoadRecord(resultKey, GamePlayEvent.Record.ERecordType.Element, element);
            bool setState = false;
            // A skill check with no items or gold in SuccessStorage is cleared on the config
            // itself. This turn and later calls then skip that roll.
            if (CheckSkill != EExploreSkill.None && SuccessStorage.Items.Count == 0 && SuccessStorage.Golds.Count == 0)
            {
                CheckSkill = EExploreSkill.None;
            }

            if ((CheckItems != null && CheckItems.Count > 0) || CheckSkill != EExploreSkill.None ||
                CheckAttr != EHeroAttribute.None)
            {
                // Rolling and the result effects happen only when no result is saved yet.
                if (mapResult == null)
                {
                    bool needCheck = true;
                    // Holding any one of the listed items sets needCheck false. When a skill or
                    // attribute check is configured, this turns the roll into an automatic
                    // success.
                    if (CheckItems != null && BattleHelper.SceneHeroInfo != null)
                    {
                        List<MOD_Dynamic_Item> allItems = BattleHelper.SceneHeroInfo.GetCurrentAllItem();
                        for (int i = 0; i < CheckItems.Count; i++)
                        {
                            MOD_Dynamic_Item tarItem = allItems.Find(o => o.Id == CheckItems[i]);
                            if (tarItem != null)
                            {
                                needCheck = false;
                                break;
                            }
                        }
                    }

                    // Stays Fail unless a skill or attribute check is configured.
                    EDiceResult result = EDiceResult.Fail;
                    if (CheckSkill != EExploreSkill.None || CheckAttr != EHeroAttribute.None)
                    {
                        if (needCheck)
                        {
                            CheckDiceData data = BattleHelper.GetDiceData(null, CheckSkill, CheckAttr);
                            await UIDicePanel.Instance.Roll(EDiceShowType.None,data);
                            result = UIDicePanel.Instance.CurrentResult;
                        }
                        else
                        {
                            result = EDiceResult.Success;
                        }
                    }

                    switch (result)
                    {
                        case EDiceResult.GreatSuccess:
                        case EDiceResult.Success:
                            if (SuccessOpt != null)
                            {
                                await SuccessOpt.Enter(element, true);
                            }

                            break;
                        case EDiceResult.Fail:
                        case EDiceResult.GreatFail:
                            if (FailOpt != null)
                            {
                                await FailOpt.Enter(element, true);
                            }

                            break;
                    }

                    // The result is saved as its integer enum value. The panel choice below reads
                    // this value back, for both a fresh result and a stored one.
                    mapResult = RecordHelper.SaveRecord(resultKey, GamePlayEvent.Record.ERecordType.Element, element);
                    mapResult.Value = (int)result;
                }

                // The player state is switched to Action only from None, and setState records that
                // this call made the change.
                if (BattleHelper.MapHero != null && BattleHelper.MapHero.CurrentPlayerState == EPlayerState.None)
                {
                    BattleHelper.MapHero.CurrentPlayerState = EPlayerState.Action;
                    setState = true;
                }

                switch ((EDiceResult)mapResult.Value)
                {
                    case EDiceResult.GreatSuccess:
                    case EDiceResult.Success:
                    {
                        if (SuccessStorage != null)
                        {
                            await UIItemStoragePanel.Instance.Open(element, SuccessStorage, _GetTagKey());
                        }

                        break;
                    }
                    case EDiceResult.Fail:
                    case EDiceResult.GreatFail:
                    {
                        if (DefaultStorage != null)
                        {
                            await UIItemStoragePanel.Instance.Open(element, DefaultStorage, _GetTagKey());
                        }

                        break;
                    }
                }
            }
            else
            {
                if (BattleHelper.MapHero != null && BattleHelper.MapHero.CurrentPlayerState == EPlayerState.None)
                {
                    BattleHelper.MapHero.CurrentPlayerState = EPlayerState.Action;
                    setState = true;
                }

                if (DefaultStorage != null)
                {
                    await UIItemStoragePanel.Instance.Open(element, DefaultStorage, _GetTagKey());
                }
            }

            // The state is reset to None only if this call set it, so a state set elsewhere is
            // left alone.
            if (BattleHelper.MapHero != null && BattleHelper.MapHero.CurrentPlayerState == EPlayerState.Action &&
                setState)
            {
                BattleHelper.MapHero.CurrentPlayerState = EPlayerState.None;
            }

            await TagOver(element);
        }


        public override EMapTag GetTagType()
        {
            return EMapTag.Storage;
        }
    }
}
