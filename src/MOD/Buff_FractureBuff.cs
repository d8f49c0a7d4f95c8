/*
 * Buff option reporting EBuffType.FractureBuff that holds two exclusion lists, one of hero
 * attributes and one of explore skills; neither list is initialised here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    [ES3Serializable]
    public class Buff_FractureBuff : BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.FractureBuff;

        public List<EHeroAttribute> ExceptAttrs;

        public List<GamePlayEvent.EExploreSkill> ExceptSkills;
    }
}
