/*
 * Shows one random-event choice card. SetElement fills the name and description from a
 * BattleRandomEventData, wires the select button and plays the "Show" animation. A click plays a
 * button sound and the "Select" animation, and one second later passes Data to AnimFinishCallback.
 * Hover and selection scale the card to 1.1 times its size, and leaving restores it.
 */
using System;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBattleRandomEventElement: MonoBehaviour
{
    public BattleRandomEventData Data;
    public UnityAction<BattleRandomEventData>    AnimFinishCallback;
    
    private Animator  _animator;
    public  Image     Image_Root;
    public  Text      Text_Name;
    public  Text      Text_Desc;
    public  Button    Button_Select;
    
    public void Reset()
    {
        Data = null;
        AnimFinishCallback = null;
        ChangeElementScale(false);
        // The CanvasGroup is optional; its alpha is set to zero only when there is one.
        var cGroup = Image_Root.GetComponent<CanvasGroup>();
        if (cGroup != null)
        {
            cGroup.alpha = 0;
        }
    }

    public void SetElement(BattleRandomEventData data,UnityAction<BattleRandomEventData> animFinishCallback)
    {
        // The Animator is looked up again on every SetElement call, not cached in Awake.
        _animator = Image_Root.GetComponent<Animator>();
        // Reset must run before the new values are assigned, because it clears Data and
        // AnimFinishCallback.
        Reset();
        Data = data;
        AnimFinishCallback = animFinishCallback;
        Text_Name.text = data.Name.GetValue();
        Text_Desc.text = data.Desc.GetValue();
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            PlaySelectAnim();
        });
        if (_animator != null)
        {
            _animator.Play("Show", 0, 0);
        }
    }

    public async Task PlaySelectAnim()
    {
        // With no Animator, both the select animation and the callback are skipped, so
        // AnimFinishCallback never fires.
        if (_animator != null)
        {
            _animator.Play("Select", 0, 0);
            // The one-second wait lets the "Select" animation play before the callback is told the
            // choice was made.
            await new WaitForSeconds(1f);
            AnimFinishCallback?.Invoke(Data);
        }
    }

    public void ChangeElementScale(bool select)
    {
        if (select)
        {
            Image_Root.transform.localScale = 1.1f* Vector3.one;
        }
        else
        {
            Image_Root.transform.localScale = Vector3.one;
        }
    }
    public void OnPointerEnter(BaseEventData eventData)
    {
        ChangeElementScale(true);
    }

    public void OnPointerExit(BaseEventData eventData)
    {
        ChangeElementScale(false);
    }

    public void OnSelect(BaseEventData eventData)
    {
        ChangeElementScale(true);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        ChangeElementScale(false);
    }

    public void Awake()
    {
        Image_Root = this.gameObject.transform.Find("Image_Root").GetComponent<UnityEngine.UI.Image>();
        Text_Name = this.gameObject.transform.Find("Image_Root/Text_Name").GetComponent<UnityEngine.UI.Text>();
        Text_Desc = this.gameObject.transform.Find("Image_Root/Text_Desc").GetComponent<UnityEngine.UI.Text>();
        Button_Select = this.gameObject.transform.Find("Image_Root/Button_Select").GetComponent<UnityEngine.UI.Button>();
    }
}
