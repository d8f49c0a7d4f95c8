/*
 * Holds inspector-set tuning values for a demo particle (speed, curve factor, delays, spread
 * angle, and alignment and charging flags) with no behaviour of its own.
 */
using UnityEngine;

namespace FenleVo
{
    public class DemoParticle : MonoBehaviour
    {
        public float particleSpeed = 8;
        public float curveFactor = 2.5f;
        public float spamDelay = 0.05f;
        public float deathDelay;

        [Header("Spray Pattern:")]
        public float spreadAngle;

        public bool alignWithDirection = true;

        public bool hasCharging = true;
    }
}
