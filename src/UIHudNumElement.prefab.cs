/*
 * Shows a floating number or text on the HUD, colored by whether it was a hit, and plays a timed
 * show animation that ends by handing the element back through a callback. Each use goes
 * SetElement first, which resets the animator to Hide and stores the callback. Then PlayShowAnim
 * flags the element busy for Duration seconds, clears the flag and calls back.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIHudNumElement : MonoBehaviour
{
[SerializeField] /// <summary>
    /// 正伤
    /// </summary>
    private Color _positiveColor;
[SerializeField] /// <summary>
    /// 负伤
    /// </summary>
    private Color _negativeColor;
    public float Duration;

    public bool IsPlayingAnim = false;

    private Animator _animator;

    private UnityAction<UIHudNumElement> AnimFinishCallBack;
    
    public Text Text_Value;

    public void Reset()
    {
        // _animator is assigned only here, so Reset (run by either SetElement) must come before
        // PlayShowAnim plays on it.
        _animator = GetComponent<Animator>();
        _animator.Play("Hide", 0, 0.0f);
        IsPlayingAnim = false;
        AnimFinishCallBack = null;
    }

    /// <param name="isHit">生效了吗</param>
    public void SetElement(int num, bool isHit, UnityAction<UIHudNumElement> callback)
    {
        Reset();
        AnimFinishCallBack = callback;
        // The sign is dropped and isHit alone picks the prefix, so -30 with isHit false shows
        // "+30" in the positive color.
        if (num < 0)
        {
            num = Mathf.Abs(num);
        }

        if (!isHit)
        {
            Text_Value.text = string.Format("+{0}", num);
            Text_Value.color = _positiveColor;
            return;
        }
        
        Text_Value.text = string.Format("-{0}", num);
        Text_Value.color = _negativeColor;
    }
    
    public void SetElement(string text, UnityAction<UIHudNumElement> callback)
    {
        Reset();
        AnimFinishCallBack = callback;
        Text_Value.text = text;
        Text_Value.color = Color.white;
    }

    public async Task PlayShowAnim()
    {
        IsPlayingAnim = true;
        _animator.Play("Show", 0, 0.0f);
        await new WaitForSeconds(Duration);
        IsPlayingAnim = false;
        if (AnimFinishCallBack != null)
        {
            AnimFinishCallBack(this);
        }
    }


    public void Awake()
    {
        Text_Value = this.gameObject.transform.Find("Text_Value").GetComponent<Text>();
    }
}
