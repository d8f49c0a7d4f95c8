/*
 * Shows a titled number with an optional animator and a highlight frame. Fresh sets the title and
 * value and hides the frame. PlayAnim restarts the number animation, waits about 0.7 seconds, then
 * calls back with 1.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 幕间
/// </summary>
public class UIItemClearElement : MonoBehaviour
{
    UnityAction<int> _action;
    public Text Text_Title;
    public Button Button_Click;
    public Animator Anim_Num;
    public Text Text_SpacePoint;

    public Image Image_Frame;

    public void Fresh(string Name, int value,bool activeNum = true)
    {
        ActiveFrame(false);
        // With activeNum false the animator is disabled, but the number stays visible.
        Anim_Num.enabled = activeNum;
        Anim_Num.gameObject.SetActive(true);
        GameHelper.SetLocalization(Text_Title,Name);
        Text_SpacePoint.text = value.ToString();
    }

    /// <summary>
    /// Turning the object off and on restarts its animator. The wait sums frame times, so at 60
    /// frames per second it lasts about 42 frames before the callback runs.
    /// </summary>
    public async Task PlayAnim(UnityAction<int> action)
    {
        Anim_Num.gameObject.SetActive(false);
        Anim_Num.gameObject.SetActive(true);
        var waitTime = 0.0f;
        while (waitTime < 0.7f)
        {
            waitTime += Time.deltaTime;
            await new WaitForEndOfFrame();
        }
        _action = action;
        _action?.Invoke(1);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void Awake()
    {
        Text_Title = transform.Find("Text_Title").GetComponent<Text>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
        Anim_Num = transform.Find("Anim_Num").GetComponent<Animator>();
        Text_SpacePoint = transform.Find("Anim_Num/Text_SpacePoint").GetComponent<Text>();
        Image_Frame = transform.Find("Image_Frame").GetComponent<Image>();
    }
}
