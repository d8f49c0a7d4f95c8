/*
 * Scrolls a sprite's main texture along one axis every frame, by Speed offset units per second.
 * Before scrolling, it swaps in a tiled material once, the first time TarSetMat is set.
 */
using UnityEngine;

public class FXTileMoveTip : MOD_MonoBehaviour
{
    public SpriteRenderer Render;
    public EDir Dir;
    public float Speed;
    public Material TarSetMat;
    /// <summary>
    /// Becomes true after the first swap, so SetRenderMat does its work at most once.
    /// </summary>
    private bool _isSetMat;
    
    [HideInInspector]
    public Vector2 _cacheVect;

    public void LateUpdate()
    {
        SetRenderMat();
        switch (Dir)
        {
            case EDir.X:
                _cacheVect.x += Time.deltaTime * Speed;
                break;
            case EDir.Y:
                _cacheVect.y += Time.deltaTime * Speed;
                break;
        }
        // Render.material gives this renderer its own material instance, so the offset does not
        // change other sprites.
        this.Render.material.SetTextureOffset("_MainTex", _cacheVect);
    }

    public void SetRenderMat()
    {
        if (_isSetMat)
            return;
        if (TarSetMat == null)
            return;
        GameHelper.MyDebug("设置材质");
        _isSetMat = true;
        Render.materials = new Material[] { TarSetMat };
        Render.drawMode = SpriteDrawMode.Tiled;
        Render.size = new Vector2(0.43f, 52.2f);
    }
    
    public enum EDir
    {
        X,
        Y
    }
}
