/*
 * Pairs an unlock level with a pool of int values, saved through ES3.
 */
using System.Collections.Generic;

namespace MOD
{
    [ES3Serializable]
    public partial class MagicUnlockData
    {
        public int UnlockLevel;
        public List<int> MagicPool;
    }
}
