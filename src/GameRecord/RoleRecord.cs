/*
 * Groups the saved world records of one role under its string key.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace GameRecord
{
    
    public class RoleRecord : MOD_ES3Data
    {
        public string RoleKey;
        
        public List<PlayerGameWorldRecord> RoleRecords =  new List<PlayerGameWorldRecord>();
    }
}
