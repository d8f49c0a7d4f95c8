/*
 * Shows one buff as an icon plus either a layer count or an infinite mark, and passes pointer
 * enter and exit to callbacks the owner supplies. Awake finds the child widgets by name, so those
 * child names must match the prefab. UpdateBuffShow stores the buff, waits for its icon and then
 * calls UpdateBuffLayerShow. Reset clears the buff and both callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIItemManagementBuffElement : MonoBehaviour
{
    public BuffData Buff;
    private UnityAction<UIItemManagementBuffElement> _onPointerEnterNew;
    private UnityAction<UIItemManagementBuffElement> _onPointerExitNew;
    public Image Image_BuffIcon;
    public Text Text_Round;
    public Image Image_Infinite;

    public void Reset()
    {
        Buff = null;
        SetEventTrigger(null, null);
    }

    /// <summary>
    /// Because this is async void, callers cannot await it. Buff is set at once, but the icon and
    /// the layer display change only after the icon load finishes.
    /// </summary>
    public async void UpdateBuffShow(BuffData buff)
    {
        if (buff == null)
            return;

        Buff = buff;
        Sprite loadSpr = null;
        await buff.GetIcon((o) => loadSpr = o);
        Image_BuffIcon.sprite = loadSpr;
        UpdateBuffLayerShow();
    }

    /// <summary>
    /// Overlay types OverlyLayer and Multiple show CurLayer as text and use image 0. Every other
    /// type hides the number, shows the infinite mark and uses image 1. The UIImageSwitch is
    /// optional, and a null buff or config leaves the display unchanged.
    /// </summary>
    public void UpdateBuffLayerShow()
    {
        if (Buff == null || Buff.Config == null)
            return;

        UIImageSwitch imageSwitch = GetComponent<UIImageSwitch>();
        if (Buff.Config.OverlayType == EBuffOverlyingType.OverlyLayer || Buff.Config.OverlayType == EBuffOverlyingType.Multiple)
        {
            int layer = Buff.CurLayer;
            if (imageSwitch != null)
                imageSwitch.SetImage(0);
            Text_Round.gameObject.SetActive(true);
            Image_Infinite.gameObject.SetActive(false);
            Text_Round.text = layer.ToString();
        }
        else
        {
            if (imageSwitch != null)
                imageSwitch.SetImage(1);
            Text_Round.gameObject.SetActive(false);
            Image_Infinite.gameObject.SetActive(true);
        }
    }

    public void OnPointerEnter(BaseEventData data)
    {
        if (_onPointerEnterNew != null)
        {
            _onPointerEnterNew?.Invoke(this);
        }
    }

    /// <summary>
    /// With no exit callback set, leaving the element closes the shared detailed tip panel.
    /// Entering with no callback set does nothing.
    /// </summary>
    public void OnPointerExit(BaseEventData data)
    {
        if (_onPointerExitNew != null)
        {
            _onPointerExitNew?.Invoke(this);
        }
        else
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
    }

    public void SetEventTrigger(UnityAction<UIItemManagementBuffElement> onPointerEnterNew, UnityAction<UIItemManagementBuffElement> onPointerExitNew)
    {
        _onPointerEnterNew = onPointerEnterNew;
        _onPointerExitNew = onPointerExitNew;
    }

    public void Awake()
    {
        Image_BuffIcon = this.gameObject.transform.Find("Image_BuffIcon").GetComponent<Image>();
        Text_Round = this.gameObject.transform.Find("Text_Round").GetComponent<Text>();
        Image_Infinite= this.gameObject.transform.Find("Image_Infinite").GetComponent<Image>();
    }
}
