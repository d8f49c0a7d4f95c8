/*
 * Plain container of integer lists and clue records for a module. Unlike the surrounding record
 * types, it does not derive from MOD_ES3Data.
 */
using System.Collections.Generic;

namespace GameRecord
{
    public class ModuleClearData
    {
        public List<int> GreatOldOnesList = new List<int>();
        public List<int> MythicalItemList = new List<int>();
        public List<int> Achievements = new List<int>();
        public List<GetClueRecord> Exp = new List<GetClueRecord>();
        public List<int> Traits= new List<int>();
        public List<int> Magics = new List<int>();
    }
}
