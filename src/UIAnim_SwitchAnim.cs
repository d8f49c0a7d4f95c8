using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Animates the room-switch curtain (UISwitchPanel): PlayCurve(true) closes it over the scene,
/// PlayCurve(false) opens it again, each over Duration seconds; SetMask shows or hides it at once.
/// </summary>
public class UIAnim_SwitchAnim : MonoBehaviour
{
    public float Duration = 0.5f;

    private CanvasGroup _group;

    private CanvasGroup Group
    {
        get
        {
            if (_group == null)
            {
                _group = GetComponent<CanvasGroup>() ?? gameObject.AddComponent<CanvasGroup>();
            }
            return _group;
        }
    }

    public void SetMask(bool isShow)
    {
        Group.alpha = isShow ? 1f : 0f;
        Group.blocksRaycasts = isShow;
    }

    public async Task PlayCurve(bool isShow)
    {
        float from = Group.alpha;
        float to = isShow ? 1f : 0f;
        Group.blocksRaycasts = true;
        float time = 0f;
        while (time < Duration)
        {
            await new WaitForEndOfFrame();
            if (this == null)
            {
                return;
            }
            time += Time.deltaTime;
            Group.alpha = Mathf.Lerp(from, to, time / Duration);
        }
        SetMask(isShow);
    }
}
