/*
 * One option of the item processing menu. SetElement localizes its label and makes a click play
 * the button sound, run the option's callback and then close the menu panel if it is still open.
 * Pointer enter hands selection to the menu panel, while pointer exit and Reset hide the selected
 * background.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 物品处理界面-操作菜单-菜单元素Element组件
/// </summary>
public class UIItemProcessTypeMenuElement : MonoBehaviour
{
    private Animator _animator;  //动画组件
    private Button _selectionButton;

    public Transform Trans_Content;
    public Image Image_Line;
    public Image Image_SelectedBG;
    public Text Text_Option;

    public void Reset()
    {
        PlaySelectAnim(false);
    }

    public void SetElement(SubMenuSelectionViewData element)
    {
        // The animator and button are fetched here, not in Awake, so SetButtonSelect only works
        // after SetElement has run.
        _animator = GetComponent<Animator>();
        _selectionButton = GetComponent<Button>();

        GameHelper.SetLocalization(Text_Option, element.ButtonLocKey, element.Params);

        // 添加按钮的点击回调函数
        if (_selectionButton != null)
        {
            _selectionButton.onClick.RemoveAllListeners(); // 移除之前可能添加的所有监听器

            _selectionButton.onClick.AddListener(() =>
            {
                PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false);

                // 执行按钮的点击回调
                element.Callback?.Invoke();

                //关闭菜单界面：PS：逻辑都先执行完再关闭界面（因为有些逻辑中可能需要从UIItemProcessTypeMenuPanel获取相关数据）:有些逻辑也可能让菜单自关闭（比如角色属性菜单）
                if (PrefabSingleton<UIItemProcessTypeMenuPanel>.Instance.IsOpen)
                {
                    PrefabSingleton<UIItemProcessTypeMenuPanel>.Instance.Close();
                }
            });
        }
    }

    public void SetButtonSelect()
    {
        _selectionButton.Select();
    }

    /// <summary>
    /// 鼠标进入时调用此函数
    /// </summary>
    public void OnPointerEnter(BaseEventData data)
    {
        // The panel decides how selection is shown; this element does not change its own highlight
        // on enter.
        PrefabSingleton<UIItemProcessTypeMenuPanel>.Instance.OnSelectElement(this);
    }

    /// <summary>
    /// 鼠标离开时调用
    /// </summary>
    public void OnPointerExit(BaseEventData data)
    {
        PlaySelectAnim(false);
    }

    /// <summary>
    /// 播放选择动画
    /// </summary>
    public void PlaySelectAnim(bool isSelect)
    {
        // Selection is shown only by turning Image_SelectedBG on or off.
        Image_SelectedBG.gameObject.SetActive(isSelect);
    }

    public void Awake()
    {
        Trans_Content = this.gameObject.transform.Find("Trans_Content").GetComponent<Transform>();
        Image_Line = this.gameObject.transform.Find("Trans_Content/Image_Line").GetComponent<Image>();
        Image_SelectedBG = this.gameObject.transform.Find("Trans_Content/Image_SelectedBG").GetComponent<Image>();
        Text_Option = this.gameObject.transform.Find("Trans_Content/Text_Option").GetComponent<Text>();
    }
}
