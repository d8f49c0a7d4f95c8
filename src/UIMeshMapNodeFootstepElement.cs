/*
 * Plays a one-shot footstep cue. ShowAnim shows Anim_Root, fades the left print in, then
 * crossfades to the right print and fades it out. It finishes by calling Reset, which hides
 * everything again. Awake binds the three references from fixed child paths.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMeshMapNodeFootstepElement : MonoBehaviour
{
    #region ComponentAutoGenerate

    public Animator Anim_Root;
    public CanvasGroup CanvasGroup_FootStepLeft;
    public CanvasGroup CanvasGroup_FootStepRight;

    #endregion

    public void Reset()
    {
        CanvasGroup_FootStepLeft.alpha = 0;
        CanvasGroup_FootStepRight.alpha = 0;
        Anim_Root.gameObject.SetActive(false);
    }

    public async void ShowAnim(float duration)
    {
        Anim_Root.gameObject.SetActive(true);
        CanvasGroup_FootStepLeft.alpha = 0;
        CanvasGroup_FootStepRight.alpha = 0;

        // Each of the three phases takes a third of duration, so ShowAnim(0.5f) runs phases of
        // about 0.167 s and ends near 0.5 s.
        float halfDuration = duration / 3;
        CanvasGroup_FootStepLeft.DOFade(1, halfDuration);
        await new WaitForSeconds(halfDuration);

        CanvasGroup_FootStepLeft.DOFade(0, halfDuration);
        CanvasGroup_FootStepRight.alpha = 0;
        CanvasGroup_FootStepRight.DOFade(1, halfDuration);
        await new WaitForSeconds(halfDuration);

        CanvasGroup_FootStepRight.DOFade(0, halfDuration);
        await new WaitForSeconds(halfDuration);
        // Reset zeroes both alphas and deactivates Anim_Root, so the element can be replayed or
        // recycled.
        Reset();
    }

    #region AutoGenerate

    public void Awake()
    {
        Anim_Root = this.gameObject.transform.Find("Anim_Root").GetComponent<Animator>();
        CanvasGroup_FootStepLeft = this.gameObject.transform.Find("Anim_Root/CanvasGroup_FootStepLeft")
            .GetComponent<CanvasGroup>();
        CanvasGroup_FootStepRight = this.gameObject.transform.Find("Anim_Root/CanvasGroup_FootStepRight")
            .GetComponent<CanvasGroup>();
    }

    #endregion
}
