/*
 * Places a marker at a world position and picks its image by whether movement is allowed. Awake
 * binds the child Animator and image switch by path, so FreshRender only works after Awake has
 * run.
 */
using UnityEngine;

[ResourceConfig("Effect/Prefabs/FXCharaMoveTip")]
public class FXCharaMoveTip : MonoBehaviour
{
    public Vector3 Pos;
    public UnityEngine.Animator Anim_Content;
    
    public UIImageSwitch ImageSwitch_Obj;
    /// <summary>角色的前景提示</summary>
    public void FreshRender(Vector3 pos, bool canMove)
    {
        this.Pos = pos;
        transform.position = pos;
        // Image index 0 is shown when the character can move, index 1 when it cannot.
        if (canMove)
        {
            ImageSwitch_Obj.SetImage(0);
        }
        else
        {
            ImageSwitch_Obj.SetImage(1);
        }
    }

    public void Awake()
    {
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<UnityEngine.Animator>();
        ImageSwitch_Obj = gameObject.transform.Find("Anim_Content/ImageSwitch_Obj").GetComponent<UIImageSwitch>();
    }
}
