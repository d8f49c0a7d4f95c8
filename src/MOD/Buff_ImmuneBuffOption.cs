/*
 * Buff option reporting EBuffType.ImmuneBuffOption that wraps one ImmunBuffData in Data.
 */
namespace MOD
{
    [ES3Serializable]
    public class Buff_ImmuneBuffOption : BuffOptionBase
    {


        public override EBuffType BuffType { get; } = EBuffType.ImmuneBuffOption;

        public ImmunBuffData Data;


    }
}
