/*
 * Floating bubble that picks a random icon on Start and keeps a start position and speed given
 * through FreshData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPaoPaoElement : MonoBehaviour
{
    public Vector3 OrginPos;
    public float Speed;
    public float OrginZ;
    public Transform MoveTarget;
    public float CacheTime;

    public Animator Anim_Content;
    public UIImageSwitch ImageSwitch_Icon;

    public void Start()
    {
        // Random.Range with int arguments excludes the maximum, so the index runs from 0 to
        // Sprites.Count - 1. Awake runs first, so ImageSwitch_Icon is already assigned.
        ImageSwitch_Icon.SetImage(UnityEngine.Random.Range(0, ImageSwitch_Icon.Sprites.Count));
    }

    public void FreshData(Vector3 pos, float speed)
    {
        // Every FreshData call resets CacheTime to zero along with the new position and speed.
        CacheTime = 0;
        OrginPos = pos;
        Speed = speed;
    }

    public void Run()
    {

    }
    

    public void Awake()
    {
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        ImageSwitch_Icon = transform.Find("Anim_Content/ImageSwitch_Icon").GetComponent<global::UIImageSwitch>();
    }
}
