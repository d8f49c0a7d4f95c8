
/*
 * Holds one string Value, saved by the MODValue user type.
 */
namespace MOD
{
    [ES3Serializable]
    public partial class MODValue
    {
        public string Value;
    }
}
