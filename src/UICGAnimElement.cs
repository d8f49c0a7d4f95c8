/*
 * Component on a prefab played by story steps; it fades its CanvasGroup in or out over 1.3 seconds
 * and plays Animator states by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;

public class UICGAnimElement : MonoBehaviour
{
    public CanvasGroup Canvas;
    public Animator Anim;

    public void Awake()
    {
        if(Anim == null)
        {
            Anim = GetComponent<Animator>();
        }
        if(Canvas == null)
        {
            Canvas = GetComponent<CanvasGroup>();
        }
    }

    public void Show()
    {
        Canvas.alpha = 0;
        Canvas.DOFade(1, 1.3f);
    }

    public async void Close()
    {
        Canvas.alpha = 1;
        Canvas.DOFade(0, 1.3f);
        // Waits out the 1.3-second fade before recycling, so the object does not disappear partway
        // through fading.
        await new WaitForSeconds(1.3f);
        
        GameHelper.Recycle(transform, true);
    }

    public void PlayAnim(string key)
    {
        // Playing on layer 0 from normalized time 0 restarts the state even if it is already
        // running.
        Anim.Play(key, 0, 0);
    }
}
