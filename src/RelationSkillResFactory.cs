/*
 * Relation skill config factory; Find matches the id's text against config names in priority
 * order.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;

public class RelationSkillResFactory : BaseFactory<RelationSkillData>
{
    public List<RelationSkillData> RelationSkills => All;

    public RelationSkillData Find(int id)
    {
        return GetConfig(id);
    }
}
