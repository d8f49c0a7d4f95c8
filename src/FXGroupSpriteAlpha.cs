/*
 * Forces one Alpha value onto every SpriteRenderer under this object and keeps their RGB. Awake
 * caches the renderers, and Update reapplies Alpha to them every frame. _EditorFresh runs when
 * Alpha is changed in the inspector, scans the renderers again and applies the value right away.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 编辑器状态的显示方式
/// </summary>
public class FXGroupSpriteAlpha : MOD_MonoBehaviour
{
    [UnityEngine.Range(0, 1)]
    [Sirenix.OdinInspector.OnValueChanged("_EditorFresh", false)]
    public float Alpha;

    private SpriteRenderer[] _sprites;

    public void Awake()
    {
        _sprites = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
    }

    private void _EditorFresh()
    {
        // It scans again here because in the editor Awake may not have run, and the child set may
        // have changed.
        _sprites = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
        if (_sprites != null)
        {
            for (int i = 0; i < _sprites.Length; i++)
            {
                var hsv = _sprites[i].color;
                hsv.a = Alpha;
                _sprites[i].color = hsv;
            }
        }
    }

    public void Update()
    {
        if (_sprites != null)
        {
            for (int i = 0; i < _sprites.Length; i++)
            {
                // Destroyed renderers are skipped, but the cache is not rebuilt, so children added
                // after Awake are not faded.
                if (_sprites[i] != null)
                {
                    var hsv = _sprites[i].color;
                    hsv.a = Alpha;
                    _sprites[i].color = hsv;
                }
            }
        }
        else
        {
            _sprites = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
        }
    }
}
