/*
 * Save-data root holding the hall record, which keeps the combat records.
 */
using Sirenix.OdinInspector;

namespace GameRecord
{
    public class GameRecordData:MOD_ES3Data
    {
        public HallRecord HallRecordData = new HallRecord();
    }
}
