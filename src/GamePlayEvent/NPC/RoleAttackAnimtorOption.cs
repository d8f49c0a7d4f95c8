/*
 * Plays a short attack exchange between two roles. Run resolves the attacker and defender roles,
 * and acts only when both exist. It starts the attacker's attack animation, plays AttackSound
 * through AudioManager, waits 0.3 seconds, awaits the defender's hit animation, and then waits
 * another 0.2 seconds before the event continues.
 */
using System;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色攻击受击动画")]
    [HelpLink("https://wiki.example/options#RPfOb")]
    public class RoleAttackAnimtorOption : BaseOption
    {
        [LabelText("攻击者")]
        public TargetData Self_Role = new TargetData(){ShowType = TargetData.EShowType.Npc};
        [LabelText("受击者")]
        public TargetData Target_Role = new TargetData(){ShowType = TargetData.EShowType.Npc};
        [LabelText("攻击音效")]
        public AudioClipData AttackSound = new AudioClipData(){AudioReference = new AudioResourceReference(){ReferenceType = EAudioReferenceType.Sound}};
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role selfNpcMode = null;
            if (Self_Role!=null)
            {
                selfNpcMode = Self_Role.GetTargetRole(element);
            }

            MOD_Entity_Role targetNpcMode = null;
            if (Target_Role!=null)
            {
                targetNpcMode = Target_Role.GetTargetRole(element);
            }

            if (selfNpcMode!=null && targetNpcMode!=null)
            {
                selfNpcMode.Model.PlayAttack();
                PrefabSingleton<AudioManager>.Instance.PlaySound(AttackSound);
                // PlayAttack is not awaited, so this fixed 0.3s delay alone separates the start of
                // the attack from the start of the hit reaction.
                await new UnityEngine.WaitForSeconds(0.3f);
                await targetNpcMode.Model.PlayHit();
                await new UnityEngine.WaitForSeconds(0.2f);
            }
        }
    }
}
