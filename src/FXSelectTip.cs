/*
 * Shows a selection marker at a given position with image index 0. Awake binds the image switch
 * and its two sprite children by path.
 */
using UnityEngine;

[ResourceConfig("Effect/Prefabs/FXSelectTip")]
public class FXSelectTip : MonoBehaviour
{
    public UIImageSwitch ImageSwitch_Obj;
    public SpriteRenderer Sprite_White;
    public SpriteRenderer Sprite_Red;
    
    public void FreshTip(Vector3 pos)
    {
        // Turning the object off and on again fires OnDisable and OnEnable, so anything started on
        // enable restarts on each refresh.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        this.transform.position = pos;
        ImageSwitch_Obj.SetImage(0);
    }

    public void Awake()
    {
        ImageSwitch_Obj =this.gameObject.transform.Find("ImageSwitch_Obj").GetComponent<UIImageSwitch>();
        Sprite_White =this.gameObject.transform.Find("ImageSwitch_Obj/Sprite_White").GetComponent<SpriteRenderer>();
        Sprite_Red =this.gameObject.transform.Find("ImageSwitch_Obj/Sprite_Red").GetComponent<SpriteRenderer>();
    }
}
