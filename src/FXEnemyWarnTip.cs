/*
 * Prefab wrapper for the enemy warning tip; Awake finds its Sprite_Render child by name.
 */
using DG.Tweening;
using UnityEngine;

[ResourceConfig("Effect/Prefabs/FXEnemyWarnTip")]
public class FXEnemyWarnTip : MOD_MonoBehaviour
{
    public SpriteRenderer Sprite_Render;

    public void Awake()
    {
        this.Sprite_Render = ((Transform)this.gameObject.transform.Find("Sprite_Render")).GetComponent<SpriteRenderer>();
    }
}
