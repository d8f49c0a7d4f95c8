/*
 * On start, plays the state named AnimName on whichever of the Animator and the sprite animation
 * are assigned, or on both.
 */
using UnityEngine;
public class PlayerAnim : MonoBehaviour
{
    public Animator Anim;
    public PlaySpriteAnimation SpriteAnim;
    public bool IsLoop;
    public string AnimName;

    public void Start()
    {
        if (Anim != null)
        {
            Anim.Play(AnimName);
        }

        if (SpriteAnim != null)
        {
            SpriteAnim.Play(AnimName, 1);
        }
    }
}
