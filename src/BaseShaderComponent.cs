/*
 * Base for effects that put a temporary material on a role's sprite. Active marks the effect
 * active, keeps the role, and saves the sprite's current material. UnActive puts that material
 * back, or loads a default lit outline material if none was saved, and then recycles this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;


public class BaseShaderComponent : MonoBehaviour
{
    protected RoleModel _roleModel;
    protected Material _lastMaterial;
    protected bool _isActive;

    [Sirenix.OdinInspector.Button("激活")]
    public virtual void Active(RoleModel role)
    {
        _isActive = true;
        _roleModel = role;
        _lastMaterial = _roleModel.SpriteRender.material;
    }

    [Sirenix.OdinInspector.Button("关闭")]
    public virtual void UnActive(RoleModel role)
    {
        // A null role leaves everything unchanged, including _isActive.
        if (role == null) return;
        _isActive = false;
        if (_lastMaterial != null)
        {
            role.SpriteRender.material = _lastMaterial;
        }
        else
        {
            role.SpriteRender.material = GameHelper.LoadRes<Material>("Charator/Common/Materials/Sprite_Lit_Outline");
        }

        this.transform.Recycle(true);
    }
}
