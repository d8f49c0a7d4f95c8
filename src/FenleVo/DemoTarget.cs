/*
 * Gives a sprite a hit flash: Impact turns it white and shrinks it to 0.65, and Update eases it
 * back.
 */
using UnityEngine;

namespace FenleVo
{
    public class DemoTarget : MonoBehaviour
    {
        private SpriteRenderer sr;
        private Color originalColor;

        private void Start()
        {
            // sr is only assigned here, so Impact and Update rely on Start having run first.
            sr = GetComponent<SpriteRenderer>();
            originalColor = sr.color;
        }

        public void Impact()
        {
            sr.color = Color.white;
            transform.localScale = new Vector3(0.65f, 0.65f, 1f);
        }

        private void Update()
        {
            // At 60 fps the blend factor is about 5/60 ≈ 0.083 per frame; Lerp clamps it to 1 on
            // very long frames.
            sr.color = Color.Lerp(sr.color, originalColor, Time.deltaTime * 5);
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * 8);
        }
    }
}
