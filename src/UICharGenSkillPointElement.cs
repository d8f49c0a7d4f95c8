/*
 * One clickable slot in a skill's point strip: it remembers the total it stands for and, when
 * clicked, plays the button sound and passes that total to the callback set in Fresh.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharGenSkillPointElement : MonoBehaviour
{
    public UnityEngine.UI.Button Button_Click;

    public UIImageSwitch ImageSwitch;

    public UnityAction<int> ClickCallBack;
    public int CurValue;

    public void Fresh(UnityAction<int> clickCallBack, int value)
    {
        CurValue = value;
        ClickCallBack = clickCallBack;
        // Listeners are cleared first so that calling Fresh again on a reused slot does not stack
        // handlers.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            ClickCallBack?.Invoke(CurValue);
        });
    }

    public void SetImage(int index)
    {
        ImageSwitch.SetImage(index);
    }
}
