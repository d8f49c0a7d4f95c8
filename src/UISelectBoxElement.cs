/*
 * Controls one option button in the map event panel. FreshData binds an OptionData, SetLock and
 * SetAwake show the lock and the trait tip, and Clear returns the button to a neutral state for
 * reuse. When the option is chosen, OnActionSelect either runs the unlock flow in OnClickLock or
 * records the option as the panel's current choice. The unlock flow asks for confirmation,
 * punishes the hero and raises UnlockLockedOption events. UIMapEventPanel.IsRunLockFunc stays true
 * while that handling runs.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISelectBoxElement : MonoBehaviour
{
    public Animator Anim;

    public UIImageSwitch ImageSwitch_BG;
    public Text Text_Content;
    public Toggle SelfToggle;

    public Image Image_Lock;
    public Text Text_LockTip;
    [SerializeField]
    private Color _normalColor;
    [SerializeField]
    private Color _lockedColor;
    public OptionData OptData;
    public bool isClick;
    /// <summary>
    /// Read from the lock image's own active flag, which ActiveLock drives.
    /// </summary>
    public bool Locked => Image_Lock.gameObject.activeSelf;

    public UIImageSwitch ImageSwitch_TraitTip;
    public Text Text_TraitName;

    /// <summary>
    /// Set by SetLock and reset only by Clear, so it stays true after the option has been unlocked.
    /// </summary>
    private bool _isLockedOption;
    public void FreshData(OptionData optionData)
    {
        OptData = optionData;
    }

    public void Clear()
    {
        OptData = null;
        ActiveLock(false);
        ImageSwitch_TraitTip.gameObject.SetActive(false);
        transform.GetComponent<Toggle>().isOn = false;
        isClick = false;
        _isLockedOption = false;
        // All EventTrigger entries are dropped so a reused button keeps no callbacks from its
        // previous option.
        var trigger = transform.GetComponent<EventTrigger>();
        if (trigger != null)
        {
            trigger.triggers.Clear();
        }
    }

    public void SetLock(LocalizationKeyData tip)
    {
        ActiveLock(true);
        Text_LockTip.SetLocalization(tip);
        _isLockedOption = true;
    }

    public void SetAwake(LocalizationKeyData tip)
    {
        ImageSwitch_TraitTip.gameObject.SetActive(true);
        Text_TraitName.SetLocalization(tip);
    }

    /// <summary>
    /// Builds four trigger entries. Pointer enter and exit call selectAndDeselect with true or
    /// false and then the enter or exit action. Navigation select and deselect call only
    /// selectAndDeselect, so hover and controller focus highlight the button the same way.
    /// </summary>
    public void RegisterEnterAndExitFunc(UnityAction enterAction, UnityAction exitAction, UnityAction<bool> selectAndDeselect)
    {
        var trigger = transform.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = transform.gameObject.AddComponent<EventTrigger>();
        }

        // Cleared first so that calling this again replaces the callbacks instead of stacking
        // them.
        trigger.triggers.Clear();

        EventTrigger.Entry enterEntry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerEnter,
        };
        enterEntry.callback.AddListener((BaseEventData o) =>
        {
            selectAndDeselect?.Invoke(true);
            enterAction?.Invoke();
        });
        trigger.triggers.Add(enterEntry);

        EventTrigger.Entry exitEntry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerExit,
        };
        exitEntry.callback.AddListener((BaseEventData o) =>
        {
            selectAndDeselect?.Invoke(false);
            exitAction?.Invoke();
        });
        trigger.triggers.Add(exitEntry);

        EventTrigger.Entry selectEntry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.Select,
        };
        selectEntry.callback.AddListener((BaseEventData o) =>
        {
            selectAndDeselect?.Invoke(true);
        });
        trigger.triggers.Add(selectEntry);

        EventTrigger.Entry deselectEntry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.Deselect,
        };
        deselectEntry.callback.AddListener((BaseEventData o) =>
        {
            selectAndDeselect?.Invoke(false);
        });
        trigger.triggers.Add(deselectEntry);
    }
    public async Task OnClickLock()
    {
        // Once isClick is set, the unlock dialog is not offered again for this option until Clear
        // runs.
        if (isClick)
        {
            return;
        }
        // The prompt is a localized template filled with the hero's PersonUseSan attribute value.
        var str = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("解锁选择提示", ""), BattleHelper.SceneHeroData.GetSystemAttributeValue(ERoleSystemAttribute.PersonUseSan));
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(str, "确认", "取消",
            async () =>
            {
                //界面上的所有选项都改为未选择
                for (int i = 0; i < PrefabSingleton<UIMapEventPanel>.Instance.TabButtons_SelectBox.Buttons.Count; i++)
                {
                    PrefabSingleton<UIMapEventPanel>.Instance.TabButtons_SelectBox.Buttons[i].isOn = false;
                }
                // Set before the punishment is awaited, so a further click during it stops at the
                // guard above.
                isClick = true;
                //主角挨打
                await BattleHelper.SceneHeroData.PersonUnLockPunish();

                ActiveLock(false);

                Anim.SetBool("IsShow", false);
                // The unlock event fires for the hero first. When TraitLocks is null, that is the
                // only event raised.
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.UnlockLockedOption, BattleHelper.SceneHeroInfo);

                //判断特性所属的角色有没有包含本特性选项，如果包含则解锁锁定选项
                if (OptData != null && OptData.TraitLocks != null)
                {
                    var teammates = BattleHelper.GetAllTeamRoleList();
                    for (int i = 0; i < teammates.Count; i++)
                    {
                        var teammate = teammates[i];
                        // A teammate other than the hero gets the event once if it holds at least
                        // one listed trait id. The break stops at the first match, so a teammate
                        // holding ids 0 and 2 raises it only once.
                        if (teammate != BattleHelper.SceneHeroInfo)
                        {
                            for (int j = 0; j < OptData.TraitLocks.Ids.Count; j++)
                            {
                                if (TraitHelper.GetTraitData(teammate, OptData.TraitLocks.Ids[j]) != null)
                                {
                                    await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.UnlockLockedOption, teammate);
                                    break;
                                }
                            }
                        }
                    }
                }
            },
            () => { PrefabSingleton<UIMapEventPanel>.Instance.RestToggleIsOnState(); });
    }

    /// <summary>
    /// Handles choosing the option. A locked option runs the unlock flow. An unlocked option is
    /// refused with a popup while the panel still has locked options and the hero must unlock them
    /// all; otherwise it becomes the panel's CurrentOptData.
    /// </summary>
    public async void OnActionSelect()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        PrefabSingleton<UIMapEventPanel>.Instance.IsRunLockFunc = true;
        try
        {
            if (Image_Lock.gameObject.activeInHierarchy)
            {
                await OnClickLock();
            }
            else
            {
                //是否需要解锁全选项
                if (PrefabSingleton<UIMapEventPanel>.Instance.HaveLockedOption && BattleHelper.SceneHeroData.NeedUnlockAllOption)
                {
                    await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("逃避自我提示");
                    PrefabSingleton<UIMapEventPanel>.Instance.RestToggleIsOnState();
                    // This return is inside the try and skips the reset below, so
                    // IsRunLockFunc is reset here first.
                    PrefabSingleton<UIMapEventPanel>.Instance.IsRunLockFunc = false;
                    return;
                }
                Anim.SetBool("IsShow", false);
                PrefabSingleton<UIMapEventPanel>.Instance.CurrentOptData = OptData;
                // This is also true for an option that was locked and then unlocked, because
                // ActiveLock(false) leaves _isLockedOption set.
                if (_isLockedOption)
                {
                    await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.SelectLockedOption, BattleHelper.SceneHeroInfo);
                }
            }

            PrefabSingleton<UIMapEventPanel>.Instance.IsRunLockFunc = false;
        }
        catch
        {
            // The exception is swallowed after the flag is reset, so the panel is not left marked
            // as still running the handler.
            PrefabSingleton<UIMapEventPanel>.Instance.IsRunLockFunc = false;
        }
    }

    public void ActiveSelect(bool active)
    {
        // Both triggers are reset first, so a trigger still pending from an earlier call cannot
        // fire after the new state is set.
        Anim.ResetTrigger("Selected");
        Anim.ResetTrigger("Normal");

        if (!active)
        {
            Anim.SetTrigger("Normal");
        }
        else
        {
            Anim.SetTrigger("Selected");
        }

        if (active)
        {
            Debug.Log("选中事件选择界面按钮");
        }
    }

    public void ActiveLock(bool active)
    {
        Image_Lock.gameObject.SetActive(active);
        // For both image switches, index 1 is the locked look and 0 is the normal one.
        ImageSwitch_BG.SetImage(active ? 1 : 0);
        ImageSwitch_TraitTip.SetImage(active ? 1 : 0);
        Text_Content.color = active ? _lockedColor : _normalColor;
    }
    #region Odin自动序列化
    /// <summary>
    /// Anim, SelfToggle and the two colours are not looked up here, so they rely on their
    /// serialized values.
    /// </summary>
    public void Awake()
    {
        ImageSwitch_BG = gameObject.transform.Find("ImageSwitch_BG").GetComponent<UIImageSwitch>();
        Text_Content = gameObject.transform.Find("Text_Content").GetComponent<Text>();
        Image_Lock = gameObject.transform.Find("Image_Lock").GetComponent<Image>();
        Text_LockTip = gameObject.transform.Find("Image_Lock/Text_LockTip").GetComponent<Text>();
        ImageSwitch_TraitTip = gameObject.transform.Find("ImageSwitch_TraitTip").GetComponent<UIImageSwitch>();
        Text_TraitName = gameObject.transform.Find("ImageSwitch_TraitTip/Text_TraitName").GetComponent<Text>();
    }
    #endregion
}
