/*
 * Represents one clickable square owned by a UISkillValueElement. The click handler asks the owner
 * to add the value at this square's Index and plays a failure sound when the owner declines, or
 * the normal button sound otherwise.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISquareElement : MonoBehaviour
{
    public int Index;

    private UISkillValueElement _skillValueElement;
    public UIImageSwitch ImageSwitch_Sprite;
    public Button Button_Click;
    public void RegisterButtonEven(UISkillValueElement element, int index)
    {
        _skillValueElement = element;
        Index = index;
        // Clearing old listeners stops repeated registration from stacking handlers. The lambda
        // reads _skillValueElement and Index at click time, so the latest registration applies.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            if (!_skillValueElement.AddSubSkillValue(Index, false))
            {
                PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Fail, false);
                return;
            }
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false);
        });
    }

    public void SetImage(int num)
    {
        ImageSwitch_Sprite.SetImage(num);
    }

    public void OnPointerEnter(BaseEventData eventData)
    {
        // Hover is ignored until RegisterButtonEven has set an owner.
        if (_skillValueElement != null)
        {   
            _skillValueElement.OnPointEnter();
        }
    }

    #region Generate
    public void Awake()
    {
        this.ImageSwitch_Sprite = this.gameObject.transform.Find("ImageSwitch_Sprite").GetComponent<UIImageSwitch>();
        this.Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
    }
    #endregion
}
