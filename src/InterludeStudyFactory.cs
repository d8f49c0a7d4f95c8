/*
 * Factory for InterludeStudyConfig; Datas returns the merged, deduplicated All list.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;

public class InterludeStudyFactory : BaseFactory<InterludeStudyConfig>
{
    public List<InterludeStudyConfig> Datas => All;
}
