/*
 * A filter-type button for the role state panel. SetElement resets it, stores the filter type,
 * localizes the label and wires the button so that a click passes FilterType to the given
 * callback. The selection state swaps the background image and the text colour. On deselect, if
 * the item management panel is open, that panel clears the selection on all filters instead of
 * only this one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 角色状态管理界面-技能过滤器Element
/// </summary>
public class UIItemManagementFilterElement : MonoBehaviour
{
    public EItemFilterType FilterType;
    public bool Selected = false;

    private UnityAction<EItemFilterType> _clickCallBack; //点击回调

    public UIImageSwitch ImageSwitch_BG;
    public Text Text_FilterTypeName;
    public Button Button_Confirm;

    public void SetElement(EItemFilterType filterType, UnityAction<EItemFilterType> callback)
    {
        Reset();
        FilterType = filterType;

        //文本
        GameHelper.SetLocalization(Text_FilterTypeName, BattleHelper.GetLocalizationKey(filterType));

        //回调
        _clickCallBack = callback;

        // Old listeners are removed first so that reusing the element does not stack click
        // handlers.
        Button_Confirm.onClick.RemoveAllListeners();
        Button_Confirm.onClick.AddListener(() => { OnClickElement(); });
    }

    public void Reset()
    {
        _clickCallBack = null;
        FilterType = EItemFilterType.None;
        // Reset runs inside SetElement before the new type is assigned, so Awake must already have
        // found Text_FilterTypeName and ImageSwitch_BG.
        Text_FilterTypeName.text = "";
        SetElementSelected(false);
    }

    public void SetElementSelected(bool select)
    {
        Selected = select;
        // Image 1 with black text marks a selected filter; image 0 with white text marks an
        // unselected one.
        ImageSwitch_BG.SetImage(select ? 1 : 0);
        if (select)
            Text_FilterTypeName.color = Color.black;
        else
            Text_FilterTypeName.color = Color.white;
    }

    public void OnClickElement()
    {
        if (_clickCallBack != null)
            _clickCallBack(FilterType);
    }

    public void OnSelect()
    {
        SetElementSelected(true);
    }

    public void OnDeselect()
    {
        if (PrefabSingleton<UIItemManagementPanel>.HasInstance && PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIItemManagementPanel>.Instance.SetAllFilterElementSelectState(false);
        }
        else
        {
            SetElementSelected(false);
        }
    }

    public void Awake()
    {
        ImageSwitch_BG = this.gameObject.transform.Find("ImageSwitch_BG").GetComponent<UIImageSwitch>();
        Text_FilterTypeName = this.gameObject.transform.Find("Text_FilterTypeName").GetComponent<Text>();
        Button_Confirm = this.gameObject.transform.Find("Button_Confirm").GetComponent<Button>();
    }
}
