/*
 * Pairs the skill value needed to unlock spells with an integer pool of spell entries.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace MOD
{
    [LabelText("法术解锁数据")]
    public partial class MagicUnlockData : MOD_ES3Data
    {
        [LabelText("解锁所需技能值")]
        public int UnlockLevel;
        [LabelText("法术池")]
        public List<int> MagicPool = new List<int>();
    }
}
