using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The Yog statue of the hall's mythical item room: its eye, hands and effects animate into the
/// card state when the mythical item panel opens, out of it when the panel closes, and flip a card
/// on a page turn. IsAnimOver is false while such an animation plays.
/// </summary>
public class YogSwitchCardStateController : MonoBehaviour
{
    public Animator EyeController;
    public Animator RHandController;
    public Animator LHandController;
    public Animator FXController;

    /// <summary>
    /// Whether the statue is in the card state.
    /// </summary>
    public bool IsOpen;

    public bool IsAnimOver { get; private set; } = true;

    public async Task EnterCardState()
    {
        await _SwitchState(true);
    }

    public async void LeaveCardState()
    {
        await _SwitchState(false);
    }

    public void SwitchCard()
    {
        if (FXController != null)
        {
            FXController.SetTrigger("SwitchCard");
        }
    }

    private async Task _SwitchState(bool isOpen)
    {
        IsAnimOver = false;
        IsOpen = isOpen;
        Animator[] animators = { EyeController, RHandController, LHandController, FXController };
        float length = 0;
        foreach (var animator in animators)
        {
            if (animator != null)
            {
                animator.SetBool("IsOpen", isOpen);
            }
        }
        // The state change is read a frame later, once the animators have entered the new state.
        await new WaitForEndOfFrame();
        foreach (var animator in animators)
        {
            if (animator != null)
            {
                length = Mathf.Max(length, animator.GetCurrentAnimatorStateInfo(0).length);
            }
        }
        if (length > 0)
        {
            await new WaitForSeconds(length);
        }
        IsAnimOver = true;
    }
}
