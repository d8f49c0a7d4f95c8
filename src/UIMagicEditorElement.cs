/*
 * Fills a magic card row from its wrapper after waiting for the card picture to load. It binds the
 * three action buttons, shows only the cost rows that are non-zero, and writes names, descriptions
 * and cost strings.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UIMagicEditorElement:MonoBehaviour
{
    public VE_MagicWrapper Wrapper;

    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action,ECreatorMode mode)
    {
        // Expects a VE_MagicWrapper; the `as` cast gives null for any other wrapper type.
        Wrapper = wrapper as VE_MagicWrapper;
        // Nothing on the card is updated until the icon load finishes, so the texts and buttons
        // change together with the picture.
        await Wrapper.LoadIcon();
        
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(()=> { OnClickEditor(); });
        
        Button_Del.onClick.RemoveAllListeners();
        // Delete runs before the caller's callback is invoked.
        Button_Del.onClick.AddListener(()=>  { OnClickRemove(); action?.Invoke(); });
        
        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(()=> { _OnClickImport(); });

        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;

        Text_EffectDesc.text = Wrapper.EffectDes;
        Text_MagicName.text = Wrapper.Name;
        Text_NormalDesc.text = Wrapper.Des;

        // A zero cost hides its row; for example, HpCost 0 and MpCost 5 shows only the MP row.
        Trans_HPCost.gameObject.SetActive(Wrapper.HpCost != 0);
        Trans_MPCost.gameObject.SetActive(Wrapper.MpCost != 0);
        Trans_Round.gameObject.SetActive(Wrapper.RoundCost != 0);
        Trans_SanCost.gameObject.SetActive(Wrapper.SanCost != 0);

        // HP, MP and San use the wrapper's prepared display strings, while the round count is
        // printed as a plain number.
        Text_HPCost.text = Wrapper.HpShowStr;
        Text_MPCost.text = Wrapper.MpShowStr;
        Text_Round.text = Wrapper.RoundCost.ToString();
        Text_SanCost.text = Wrapper.SanShowStr;
        
        Image_CardSprite.sprite = Wrapper.Icon;
        // Disabling the Image when there is no icon stops an empty sprite from drawing as a blank
        // box.
        Image_CardSprite.enabled = Wrapper.Icon != null;
    }

    async void OnClickEditor()
    {
        Wrapper.Editor();
    }

    async void OnClickRemove()
    {
        Wrapper.Delete();
    }

    void _OnClickImport()
    {
        Wrapper.Import();
    }
}
