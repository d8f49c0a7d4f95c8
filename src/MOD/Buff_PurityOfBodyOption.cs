/*
 * Adds the layers of the old purity-of-body buff to a running total in a map record under SaveKey.
 * Once that total reaches 5, it grants the purity-of-body trait, then removes the old buff.
 */
using System.Threading.Tasks;
using GamePlayEvent.Record;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("对于原百毒不侵buff的兼容处理")]
	public class Buff_PurityOfBodyOption : BaseBuffOption
	{
		[LabelText("存储key")]
		public string SaveKey;
		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(target == null)
			{
				return;
			}

			var purityBodyBuff = BuffHelper.GetBuff(target, GameConstants.OLD_PURITYBODY_BUFF_ID);
			// The old buff is removed whenever it had layers. If the record step is skipped for
			// lack of a map model or SaveKey, those layers are not counted.
			if(purityBodyBuff != null && purityBodyBuff.CurLayer > 0)
            {
				var bufflayer = purityBodyBuff.CurLayer;
                if (target.Model != null && target.Model.MapModel != null && !string.IsNullOrEmpty(SaveKey))
                {
                    var record = RecordHelper.LoadRecord(SaveKey, ERecordType.Element, target.Model.MapModel);
                    // An existing total of 3 plus 2 layers gives 5, so the trait is added unless
                    // the target already has it.
                    if (record != null)
                    {
                        // The trait is checked after adding the layers, whether the record
                        // already existed or was newly created.
                        record.Value += bufflayer;
						// 如果模组记录值大于等于5 且不拥有百毒不侵特质
                        if (record.Value >= 5 && !TraitHelper.HaveTrait(target, GameConstants.PURITY_BODY_TRAIT_ID))
                        {
							await TraitHelper.AddTrait(target, GameConstants.PURITY_BODY_TRAIT_ID, target.IsHero, target.IsHero, false, false);
                        }
                    }
                    else
                    {
                        // Without a record, SaveRecord creates one under the same key, and the
                        // same add-and-check follows.
                        record = RecordHelper.SaveRecord(SaveKey, ERecordType.Element, target.Model.MapModel);
						record.Value += bufflayer;
                        if (record.Value >= 5 && !TraitHelper.HaveTrait(target, GameConstants.PURITY_BODY_TRAIT_ID))
                        {
							await TraitHelper.AddTrait(target, GameConstants.PURITY_BODY_TRAIT_ID, target.IsHero, target.IsHero, false, false);
                        }
                    }
                }

				await BuffHelper.RemoveBuff(target, GameConstants.OLD_PURITYBODY_BUFF_ID);
			}
		}
	}
}
