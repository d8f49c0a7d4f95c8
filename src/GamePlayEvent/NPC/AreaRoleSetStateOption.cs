/*
 * Applies roleChange to the roles inside the unit's own collider volume. The volume is taken from
 * a BoxCollider on the unit, or failing that from a SphereCollider. The physics overlap results
 * are filtered to non-trigger colliders and mapped to a role on the collider or its parent. They
 * are then deduplicated, so roleChange is entered once per role.
 */
using System.Threading.Tasks;
using UnityEngine;
namespace GamePlayEvent.NPC
{
    [Sirenix.OdinInspector.LabelText("角色区域内属性变化")]
    [HelpLink("https://docs.example/gameplay-options#GIxZL")]
    public class AreaRoleSetStateOption : BaseOption
    {
        public ChangeRoleValueOption roleChange = new ChangeRoleValueOption();

        [Sirenix.OdinInspector.LabelText("是否包含主人公")]
        public bool IsContainHero;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            Collider[] cols = null;

            BoxCollider boxCollider = element.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                // OverlapBox takes half extents in world space, with the collider's rotation and scale.
                cols = Physics.OverlapBox(boxCollider.transform.TransformPoint(boxCollider.center), Vector3.Scale(boxCollider.size * 0.5f, boxCollider.transform.lossyScale), boxCollider.transform.rotation);
            }

            // The sphere is only tried when there is no box; with neither collider the option does
            // nothing. The sphere is centred at the unit's position plus the collider's local
            // centre and uses the radius as stored.
            if (boxCollider == null)
            {
                SphereCollider sphereCollider = element.GetComponent<SphereCollider>();
                if (sphereCollider == null)
                {
                    return;
                }
                cols = Physics.OverlapSphere(element.transform.position + sphereCollider.center, sphereCollider.radius);
            }

            if (cols != null)
            {
                var targets = new System.Collections.Generic.List<MOD_Entity_BaseUnit>();
                for (int i = 0; i < cols.Length; i++)
                {
                    // Trigger colliders are ignored, so only solid colliders count as hits. The
                    // unit's own collider can also come back from the query and goes through the
                    // same filters.
                    if (!cols[i].isTrigger)
                    {
                        MOD_Entity_Role comp = null;
                        comp = cols[i].GetComponent<MOD_Entity_Role>();
                        if (comp == null&& cols[i].transform.parent!=null)
                        {
                            comp = cols[i].transform.parent.GetComponent<MOD_Entity_Role>();
                        }
                        if (comp != null)
                        {
                            // Heroes are kept only when IsContainHero is set.
                            if ((IsContainHero ||comp is MOD_Entity_Hero == false) && !targets.Contains(comp))
                            {
                                targets.Add(comp);
                            }
                        }
                    }
                }
                // A role with several colliders in range is added only once, so it is changed once.
                for (int i = 0; i < targets.Count; i++)
                {
                    Debug.LogError(targets[i].name + "被砸中");
                    roleChange.Enter(targets[i],true);
                }
            }

        }
    }
}
