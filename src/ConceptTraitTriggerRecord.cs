/*
 * Saved per-trait counter of how often one concept trigger with given skill ids has fired.
 */
using MOD;
using UnityEngine;

public class ConceptTraitTriggerRecord : MOD_ES3Data
{
    public EConceptTraitTrigger Trigger;
    // 0：任意技能 > 0：特定技能
    public int ExploreSkillId;
    // 0：任意技能  > 0：特定技能
    public int BattleSkillId;
    public int TriggerCount;
}
