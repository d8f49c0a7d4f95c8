/*
 * Drives one option button under a team-role card: Awake finds its animator, button and label by
 * child path, and Fresh sets the localized label and replaces any earlier click handler with the
 * given action.
 */
using System;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UITeamRoleBtnElement : MonoBehaviour
{
    public Animator Anim_SmallOption;
    public Button Button_Touch;
    public Text Text_TouchTxt;

    //设置
    public void Fresh(string tarKey, Action btnAction)
    {
        Text_TouchTxt.SetLocalization(tarKey);
        Button_Touch.onClick.RemoveAllListeners();
        if (Button_Touch != null)
        {
            Button_Touch.onClick.AddListener(() =>
            {
                btnAction.Invoke();
            });
        }
    }

    public void Awake()
    {
        Anim_SmallOption = gameObject.transform.Find("Anim_SmallOption").GetComponent<Animator>();
        Button_Touch = gameObject.transform.Find("Button_Touch").GetComponent<Button>();
        Text_TouchTxt = gameObject.transform.Find("Button_Touch/Text_TouchTxt").GetComponent<Text>();
    }
}
