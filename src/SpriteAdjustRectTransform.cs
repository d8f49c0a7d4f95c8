/*
 * Scales this object to the target rect's width and height times ScaleFactor every frame, in the
 * editor as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteAdjustRectTransform : MonoBehaviour
{
    public RectTransform Rect_Target;
    public float ScaleFactor;
    public void LateUpdate()
    {
        if (Rect_Target == null)
            return;

        // The z scale is always 0. For example, 200×100 with factor 0.01 gives (2, 1, 0).
        gameObject.transform.localScale = new Vector3(this.Rect_Target.rect.width, this.Rect_Target.rect.height) * this.ScaleFactor;
    }
}
