/*
 * Runs the battle-enhance picker overlay of the battle panel. The picker shows three randomly
 * drawn enhancement offers plus an empty slot. The left button swaps to a view of the enhancements
 * already owned, and confirming writes the choice into GameWorld's records and reopens the battle
 * panel. _curWaveData keeps the current offer, so switching back from the owned view shows the
 * same three without a new draw. BattleEnhanceConfigId and IsBattleEnhanceAdvanceEffect are reset
 * when the picker opens and read on confirm. The file also holds button highlight helpers, a
 * battle-log button animation trigger, hero action reset, and a LateUpdate that keeps the
 * skill-select widget over the hero.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// With triggerRandomFilter true a fresh offer is drawn; with false the offer saved in
    /// _curWaveData is shown again. The overlay only ends up visible when the selection limit has
    /// not been reached.
    /// </summary>
    private async Task _ShowBattleEnhanceToSelectElements(bool triggerRandomFilter = false)
    {
        // Everything is hidden and the pending choice cleared first, so an early return leaves
        // nothing on screen and a confirm without a new pick records nothing, since confirm acts
        // only when the id is above zero.
        Trans_BattleEnhanceSelectElementRoot.gameObject.SetActive(false);
        Trans_BattleEnhanceButton.gameObject.SetActive(false);
        _battleEnhanceSelectElements.ForEach(o => { o.gameObject.SetActive(false); });
        BattleEnhanceConfigId = 0;
        IsBattleEnhanceAdvanceEffect = false;

        var battleEnhanceLimit = BattleConfig.Instance.BattleEnhanceLimit;
        var battleEnhanceSelectCount = Singleton<GameWorld>.Instance.BattleEnhanceSelectCount;
        // For example, with a limit of 5 and 5 selections already made, the method returns here
        // and the overlay stays hidden.
        if (battleEnhanceSelectCount >= battleEnhanceLimit)
        {
            return;
        }

        GameHelper.SetLocalization(Text_BattleEnhanceTitle, "选择强化效果-标题");
        if (triggerRandomFilter)
        {
            // Cleared before drawing, so when fewer than three candidates remain the saved offer
            // stays empty, and switching back from the owned view shows only the empty slot.
            _curWaveData.Clear();
            
            var sourceData = Singleton<ResManager>.Instance.BattleEnhanceData;
            var result = new List<BattleEnhanceData>();
            // The draw works on a copy so removals never change the ResManager list.
            var dataCopy = new List<BattleEnhanceData>();
            dataCopy.AddRange(sourceData);
            
            // Owned effects already at advance level are dropped from the pool. Owned effects not
            // yet advanced stay in it, so they can be offered again as an upgrade.
            if (null != Singleton<GameWorld>.Instance.BattleEnhanceRecords)
            {
                for (int i = 0; i < Singleton<GameWorld>.Instance.BattleEnhanceRecords.Count; i++)
                {
                    var record = Singleton<GameWorld>.Instance.BattleEnhanceRecords[i];
                    // 如果是进阶效果，则移除
                    if (record.IsAdvanceEffect)
                    {
                        var advancedConfig = dataCopy.Find(o => o.Id == record.ConfigId);
                        if (null != advancedConfig)
                        {
                            dataCopy.Remove(advancedConfig);
                        }
                    }
                }
            }
            
            if (dataCopy.Count >= 3)
            {
                // Each drawn entry is removed from the copy, so the three offers are distinct.
                for (int i = 0; i < 3; i++)
                {
                    var randomIndex = BattleHelper.RandomRange(0, dataCopy.Count);
                    var data = dataCopy[randomIndex];
                    result.Add(data);
                    dataCopy.Remove(data);
                }
            }
            
            // Offers are shown only when exactly three were drawn, the records list exists, and
            // there are exactly five slot elements. Otherwise the buttons still appear but no
            // offer slots do.
            if (result.Count == 3 && null != Singleton<GameWorld>.Instance.BattleEnhanceRecords &&
                _battleEnhanceSelectElements.Count == 5)
            {
                for (int i = 0; i < 3; i++)
                {
                    var config = result[i];
                    // An offer counts as an advance when its config is already in the records,
                    // meaning it upgrades an owned effect.
                    var isAdvance = null != Singleton<GameWorld>.Instance.BattleEnhanceRecords.Find(o => o.ConfigId == config.Id);
                    _battleEnhanceSelectElements[i].SetElement(config.Id, isAdvance, true);
                    _battleEnhanceSelectElements[i].gameObject.SetActive(true);
                    _curWaveData.Add(new BattleEnhanceRecordData()
                    {
                        ConfigId = config.Id,
                        IsAdvanceEffect = isAdvance
                    });
                }
            
                // Slot 3 is the empty placeholder; slot 4 is left hidden by the reset above.
                _battleEnhanceSelectElements[3].SetEmptyElement();
                _battleEnhanceSelectElements[3].gameObject.SetActive(true);
            }
        }
        else
        {
            // Replays the saved offer by index, without drawing again and without the five-slot
            // check.
            for (int i = 0; i < _curWaveData.Count; i++)
            {
                var data = _curWaveData[i];
                _battleEnhanceSelectElements[i].SetElement(data.ConfigId, data.IsAdvanceEffect, true);
                _battleEnhanceSelectElements[i].gameObject.SetActive(true);
            }
            
            _battleEnhanceSelectElements[3].SetEmptyElement();
            _battleEnhanceSelectElements[3].gameObject.SetActive(true);
        }
        
        // The owned-effects button appears only when at least one record exists.
        Button_BattleEnhanceLeft.gameObject.SetActive(null != Singleton<GameWorld>.Instance.BattleEnhanceRecords
                                                      && Singleton<GameWorld>.Instance.BattleEnhanceRecords.Count > 0);
        Button_BattleEnhanceRight.gameObject.SetActive(true);
        OnBattleEnhanceButtonLeftDeselected();
        OnBattleEnhanceButtonRightDeselected();
        GameHelper.SetLocalization(Text_BattleEnhanceLeft, "查看已有效果");
        GameHelper.SetLocalization(Text_BattleEnhanceRight, "确定");
        // The same two buttons are rebound in each view; clearing listeners first stops a click
        // from also running the other view's handler.
        Button_BattleEnhanceLeft.onClick.RemoveAllListeners();
        Button_BattleEnhanceLeft.onClick.AddListener(_OnSwitchToSelectedShow);
        Button_BattleEnhanceRight.onClick.RemoveAllListeners();
        Button_BattleEnhanceRight.onClick.AddListener(_OnConfirmSelectBattleEnhanceElement);
        Trans_BattleEnhanceSelectElementRoot.gameObject.SetActive(true);
        Trans_BattleEnhanceButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Lists owned effects with each record in the slot of the same index. The title gets the
    /// selection count and limit as arguments. A record whose config is not found in ResManager
    /// leaves its slot hidden.
    /// </summary>
    private async Task _ShowBattleEnhanceSelectedElements()
    {
        Trans_BattleEnhanceSelectElementRoot.gameObject.SetActive(false);
        Trans_BattleEnhanceButton.gameObject.SetActive(false);
        _battleEnhanceSelectElements.ForEach(o => { o.gameObject.SetActive(false); });
        if (null != Singleton<GameWorld>.Instance.BattleEnhanceRecords
            && Singleton<GameWorld>.Instance.BattleEnhanceRecords.Count > 0
            && null != _battleEnhanceSelectElements)
        {
            var battleEnhanceSelectCount = Singleton<GameWorld>.Instance.BattleEnhanceSelectCount;
            var battleEnhanceLimit = BattleConfig.Instance.BattleEnhanceLimit;
            GameHelper.SetLocalization(Text_BattleEnhanceTitle, "查看已有效果-标题", battleEnhanceSelectCount, battleEnhanceLimit);
            
            var sourceData = Singleton<ResManager>.Instance.BattleEnhanceData;
            for (int i = 0; i < Singleton<GameWorld>.Instance.BattleEnhanceRecords.Count; i++)
            {
                var record = Singleton<GameWorld>.Instance.BattleEnhanceRecords[i];
                var sourceRecord = sourceData.Find(o => o.Id == record.ConfigId);
                if (null != sourceRecord)
                {
                    _battleEnhanceSelectElements[i].SetElement(sourceRecord.Id, record.IsAdvanceEffect, false);
                    _battleEnhanceSelectElements[i].gameObject.SetActive(true);
                }
            }
        }
        
        // Only the left button is used here, rebound to return to the picker.
        Button_BattleEnhanceLeft.gameObject.SetActive(true);
        Button_BattleEnhanceRight.gameObject.SetActive(false);
        OnBattleEnhanceButtonLeftDeselected();
        GameHelper.SetLocalization(Text_BattleEnhanceLeft, "选择强化效果");
        Button_BattleEnhanceLeft.onClick.RemoveAllListeners();
        Button_BattleEnhanceLeft.onClick.AddListener(_OnSwitchToSelectingShow);
        Trans_BattleEnhanceSelectElementRoot.gameObject.SetActive(true);
        Trans_BattleEnhanceButton.gameObject.SetActive(true);
    }

    private void _OnSwitchToSelectedShow()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The task is not awaited; the method contains no await, so its work finishes before the
        // call returns.
        _ShowBattleEnhanceSelectedElements();
    }

    private void _OnSwitchToSelectingShow()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _ShowBattleEnhanceToSelectElements(false);
    }

    /// <summary>
    /// With a pick made, an unowned config gets a new record. An owned one is marked advanced only
    /// when the pick carries the advance flag. The selection count rises by one even when the
    /// records list is null. With no pick, the overlay just closes and no selection is used up.
    /// </summary>
    private void _OnConfirmSelectBattleEnhanceElement()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (BattleEnhanceConfigId > 0)
        {
            if (null != Singleton<GameWorld>.Instance.BattleEnhanceRecords)
            {
                var record = Singleton<GameWorld>.Instance.BattleEnhanceRecords.Find(o => o.ConfigId == BattleEnhanceConfigId);
                if (null == record)
                {
                    Singleton<GameWorld>.Instance.BattleEnhanceRecords.Add(new BattleEnhanceRecordData()
                    {
                        ConfigId = BattleEnhanceConfigId
                    });
                }
                else
                {
                    // Picking an owned effect without the advance flag leaves the record as it was
                    // but still counts as a selection.
                    if (IsBattleEnhanceAdvanceEffect)
                    {
                        record.IsAdvanceEffect = true;
                    }
                }
            }
            Singleton<GameWorld>.Instance.BattleEnhanceSelectCount++;
        }
        Trans_BattleEnhance.gameObject.SetActive(false);
        // Not awaited, so opening the battle panel may continue after this handler returns.
        _OnFinishBattleEnhanceSelect();
    }

    private async Task _OnFinishBattleEnhanceSelect()
    {
        await _OpenBattlePanel();
    }

    public void ClearAllBattleEnhanceElementSelectState()
    {
        if (null != _battleEnhanceSelectElements)
        {
            // Clears the highlight on every slot, both offer and owned views.
            _battleEnhanceSelectElements.ForEach(o =>
            {
                o.SetElementSelected(false);
            });
        }
    }

    /// <summary>
    /// The selected state uses image index 1 with black text; the deselected state uses index 0
    /// with white text. Without a UIImageSwitch only the text colour changes.
    /// </summary>
    public void OnBattleEnhanceButtonLeftSelected()
    {
        var imageSwitch = Button_BattleEnhanceLeft.GetComponent<UIImageSwitch>();
        if (null != imageSwitch)
        {
            imageSwitch.SetImage(1);
        }
        Text_BattleEnhanceLeft.color = Color.black;
    }
    
    public void OnBattleEnhanceButtonLeftDeselected()
    {
        var imageSwitch = Button_BattleEnhanceLeft.GetComponent<UIImageSwitch>();
        if (null != imageSwitch)
        {
            imageSwitch.SetImage(0);
        }
        Text_BattleEnhanceLeft.color = Color.white;
    }
    
    public void OnBattleEnhanceButtonRightSelected()
    {
        var imageSwitch = Button_BattleEnhanceRight.GetComponent<UIImageSwitch>();
        if (null != imageSwitch)
        {
            imageSwitch.SetImage(1);
        }
        Text_BattleEnhanceRight.color = Color.black;
    }
    
    public void OnBattleEnhanceButtonRightDeselected()
    {
        var imageSwitch = Button_BattleEnhanceRight.GetComponent<UIImageSwitch>();
        if (null != imageSwitch)
        {
            imageSwitch.SetImage(0);
        }
        Text_BattleEnhanceRight.color = Color.white;
    }

    public void ActiveBattleLogButtonInActionPerformState(bool active)
    {
        // Plays on layer 0 from normalized time 0, so repeated calls restart the show or hide
        // animation.
        var animator = Trans_Content.GetComponent<Animator>();
        if (null != animator)
        {
            if (active)
            {
                animator.Play("ShowBattleLogBtnInPerform", 0, 0f);
            }
            else
            {
                animator.Play("HideBattleLogBtnInPerform", 0, 0f);
            }
        }
    }

    /// <summary>
    /// Empties the hero's queued behaviours and marks its action selection as unfinished, so a new
    /// choice has to be made.
    /// </summary>
    public void ClearActionBehaviorSelect()
    {
        if (null != _heroRole)
        {
            _heroRole.CurrentBehaviourData.Clear();
            _heroRole.IsActionSelectionFinish = false;
        }
    }

    /// <summary>
    /// Runs only during an unfinished fight with the panel content visible.
    /// </summary>
    public void LateUpdate()
    {
        if (!BattleHelper.IsInBattle)
        {
            return;
        }
        if (null == BattleHelper.FightContent || BattleHelper.FightContent.IsFightOver)
        {
            return;
        }
        if (!Trans_Content.gameObject.activeSelf)
        {
            return;
        }
        if (null != BattleHelper.FightHero)
        {
            // Projects the hero's centre through the battle camera to the screen. The z is then
            // replaced by the panel's z before the UI camera maps it back to world space, and the
            // widget is raised 5 units above that point.
            var screenPos = BattleHelper.BattleCam.WorldToScreenPoint(BattleHelper.FightHero.Trans_Center.position);
            screenPos.z = gameObject.transform.position.z;
            var worldPos = PrefabSingleton<UIRoot>.Instance.UICamera.ScreenToWorldPoint(screenPos);
            Trans_SkillSelect.transform.position = worldPos + new Vector3(0f, 5f, 0f);
        }
    }
}
