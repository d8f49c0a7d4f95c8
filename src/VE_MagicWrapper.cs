/*
 * Wraps a magic sheet record for a table view, turning its costs into numeric fields and display
 * strings and loading its sprite and localized texts. The constructor hands the record to Intall,
 * which fills every field, and LoadIcon loads the sprite again only when Icon is still null.
 * Intall is async void, so the constructor returns at the first pending await, and Name, Des and
 * EffectDes may be set only after the sprite load resumes.
 */
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class VE_MagicWrapper : VE_BaseWrapper
{
    public string EffectDes;
    public int RoundCost;
    public int MpCost;
    public int HpCost;
    public int SanCost;
    public string MpShowStr;
    public string HpShowStr;
    public string SanShowStr;

    /// <summary>
    /// Returns null when Data holds some other sheet type, so the members below expect a MagicData
    /// record.
    /// </summary>
    public MagicData MagicData
    {
        get { return Data as MagicData; }
    }

    public VE_MagicWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public override async Task LoadIcon()
    {
        if (Icon == null)
        {
            await ResourceLibraryHelper.GetResLoad(MagicData.SpritePathReference, delegate(Sprite o) { Icon = o; });
        }
    }

    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        Id = MagicData.Id;

        RoundCost = MagicData.CostRound;
        if (MagicData.Costs != null)
        {
            for (int i = 0; i < MagicData.Costs.Count; i++)
            {
                MagicCostData costData = MagicData.Costs[i];
                DiceValueData diceValueData = new DiceValueData();
                // Each cost builds its own dice value from Count. Only costs of type Extra are
                // read, and attributes other than current MP, HP and SAN are ignored.
                diceValueData.FreshDiceValue(costData.Count);
                if (costData.DataType == ERoleDataChangeType.Extra)
                {
                    int minValue = diceValueData.GetMinValue();
                    int maxValue = diceValueData.GetValue(true);

                    switch (costData.ExtraAttr)
                    {
                        case ERoleExtraAttribute.CurrentMp:
                            // The numeric cost keeps the minimum, while the text shows a range. A
                            // minimum of 2 and a GetValue(true) of 5 gives "2-5", and 3 for both
                            // gives "3". A later cost on the same attribute overwrites an earlier
                            // one.
                            MpCost = minValue;
                            if (minValue == maxValue)
                            {
                                MpShowStr = minValue.ToString();
                            }
                            else
                            {
                                MpShowStr = $"{minValue}-{maxValue}";
                            }
                            break;
                        case ERoleExtraAttribute.CurrentHp:
                            HpCost = minValue; 
                            if (minValue == maxValue)
                            {
                                HpShowStr = minValue.ToString();
                            }
                            else
                            {
                                HpShowStr = $"{minValue}-{maxValue}";
                            }

                            break;
                        case ERoleExtraAttribute.CurrentSan:
                            SanCost = minValue; 
                            if (minValue == maxValue)
                            {
                                SanShowStr = minValue.ToString();
                            }
                            else
                            {
                                SanShowStr = $"{minValue}-{maxValue}";
                            }
                            break;
                    }

                }
            }
        }
        // Unlike LoadIcon, this load runs even when Icon is already set.
        await ResourceLibraryHelper.GetResLoad(MagicData.SpritePathReference, delegate(Sprite o) { Icon = o; });
        // Each localized text is copied only when present. Otherwise the field keeps its former
        // value.
        if (MagicData.Name != null)
        {
            Name = MagicData.Name.GetValue();
        }
        if (MagicData.MagicDesc != null)
        {
            Des = MagicData.MagicDesc.GetValue();
        }

        if (MagicData.EffectDesc != null)
        {
            EffectDes = MagicData.EffectDesc.GetValue();
        }

    }
}
