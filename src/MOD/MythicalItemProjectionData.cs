/*
 * Pairs a mythical item price grade with an integer cost.
 */
namespace MOD
{
    public class MythicalItemProjectionData : MOD_ES3Data
    {
        public EMythicalItemPriceGrade Grade;
        public int Cost;
    }
}
