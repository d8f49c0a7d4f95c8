using UnityEngine;

/// <summary>
/// 房间内Animator的存档组件: Save keeps the Animator's play state on this component (RefId names it
/// in the save, see ES3UserType_EasySave_Animator), Load puts that state back.
/// </summary>
public class EasySave_Animator : MonoBehaviour
{
    public long RefId;

    [SerializeField] private bool _enabled = true;
    [SerializeField] private float _speed = 1f;

    public void Save()
    {
        if (RefId == 0)
        {
            RefId = System.BitConverter.ToInt64(System.Guid.NewGuid().ToByteArray(), 0);
        }
        var animator = GetComponent<Animator>();
        if (animator != null)
        {
            _enabled = animator.enabled;
            _speed = animator.speed;
        }
    }

    public void Load()
    {
        var animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = _enabled;
            animator.speed = _speed;
        }
    }
}
