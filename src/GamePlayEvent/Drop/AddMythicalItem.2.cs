/*
 * Grants mythical items to the hall world: one optional single item plus every id in a list, each
 * added in turn through the hall world singleton.
 */
namespace GamePlayEvent.Drop
{
    using System.Collections.Generic;
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    using UnityEngine;

    [LabelText("主人公增加神话物品"), HelpLink("https://docs.example/mod-options#xEtmd")]
    public class AddMythicalItem : BaseOption
    {
        [LabelText("神话物品编号")]
        public int Index;
        public List<int> Ids = new List<int>();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            List<int> addIds = new List<int>();
            // Zero marks "no single item", so Index 0 is skipped, while zeros inside Ids are still
            // added.
            if (Index != 0)
            {
                addIds.Add(Index);
            }
            // Ids follow Index in order, and repeats are kept: with Index 3 and Ids [5, 3], item 3
            // is added twice and item 5 once.
            addIds.AddRange(Ids);
            for (int i = 0; i < addIds.Count; i++)
            {
                Singleton<HallWorld>.Instance.AddMythicalItem(addIds[i]);
            }
        }
    }
}
