/*
 * Factory for InterludeVacationConfig; Datas returns the merged, deduplicated All list.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;


public class InterludeVacationFactory : BaseFactory<InterludeVacationConfig>
{
    public List<InterludeVacationConfig> Datas => All;
}
