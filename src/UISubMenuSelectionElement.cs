/*
 * A selectable row in a sub-menu. Awake finds the option label and hide mask among the object's
 * children, and SetElement fills the localized label and wires the click. The UISubMenuPanel
 * singleton is told about hovers, and PlaySelectAnim switches the highlight. SetElement is where
 * the Animator and Button are fetched, so it must run before Reset, SetButtonSelect or
 * PlaySelectAnim.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISubMenuSelectionElement : MonoBehaviour
{
    private Animator _animator;
    private Button _selectionButton;
    public Text Text_Option;
    public Image Image_HideMask;

    public void Reset()
    {
        PlaySelectAnim(false);
    }
    
    public void SetElement(SubMenuSelectionViewData element)
    {
        _animator = GetComponent<Animator>();
        _selectionButton = GetComponent<Button>();
        // With no characteristic key, the label is localized from the button key alone; otherwise
        // the characteristic-aware variant is used. Both pass element.Params.
        if (string.IsNullOrEmpty(element.CharacteristicKey))
        {
            GameHelper.SetLocalization(Text_Option, element.ButtonLocKey, element.Params);
        }
        else
        {
            GameHelper.SetLocalizationByCharacteristic(Text_Option, element.ButtonLocKey, element.CharacteristicKey, element.Params);
        }

        if (_selectionButton != null)
        {
            // Clearing listeners first stops a reused row from also firing the previous entry's
            // callback.
            _selectionButton.onClick.RemoveAllListeners();
            // When isCloseInteractable is true, the mask is shown and no listener is added, so
            // clicking does nothing.
            Image_HideMask.gameObject.SetActive(element.isCloseInteractable);
            if (!element.isCloseInteractable)
            {
                _selectionButton.onClick.AddListener(
                    () =>
                    {
                        // A click plays the sound, runs the entry callback, then closes the panel;
                        // the IsOpen check skips Close when the panel is already closed, for
                        // example by the callback.
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                        element.Callback?.Invoke();
                        if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
                        {
                            PrefabSingleton<UISubMenuPanel>.Instance.Close();
                        }
                    }
                );
            }
        }
    }

    public void SetButtonSelect()
    {
        _selectionButton.Select();
    }

    public void OnPointerEnter(UnityEngine.EventSystems.BaseEventData data)
    {
        // Hovering goes through the panel rather than animating this row directly; leaving only
        // resets this row.
        PrefabSingleton<UISubMenuPanel>.Instance.OnSelectElement(this);
    }

    public void OnPointerExit(UnityEngine.EventSystems.BaseEventData data)
    {
        PlaySelectAnim(false);
    }
    
    /// <summary>
    /// False restarts the "black" state with white text; true restarts "switch" with black text.
    /// Normalized time 0 replays the state from its start.
    /// </summary>
    public void PlaySelectAnim(bool isSelect)
    {
        if (!isSelect)
        {
            _animator.Play("black", 0, 0);
            Text_Option.color = Color.white;
        }
        else
        {
            _animator.Play("switch", 0, 0);
            Text_Option.color = Color.black;
        }
    }
    
    /// <summary>
    /// Any inspector-assigned Text_Option and Image_HideMask are replaced by the children with
    /// exactly these names.
    /// </summary>
    public void Awake()
    {
        this.Text_Option = this.gameObject.transform.Find("Text_Option").GetComponent<UnityEngine.UI.Text>();
        this.Image_HideMask = this.gameObject.transform.Find("Image_HideMask").GetComponent<UnityEngine.UI.Image>();
    }
}
