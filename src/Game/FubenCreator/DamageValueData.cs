/*
 * Wraps a single integer damage value in a reference type.
 */
namespace Game.FubenCreator
{
    public class DamageValueData
    {
        public int Value;
    }
}
