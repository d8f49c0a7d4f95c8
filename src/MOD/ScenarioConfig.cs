/*
 * Holds the scenario text set up in the editor: a title plus a list of description entries. Each
 * entry is shown only when all of its branch checks pass for the map hero. GetDescription runs
 * every entry through GetValue and joins the non-empty results, one per line. GetFinalData starts
 * from the list returned by GameHelper.Clone and applies an ordered list of ScenarioRecord edits
 * (add, remove or modify, matched by Key) to build a new ScenarioData.
 */
using System;
using System.Collections.Generic;
using MOD.TraitEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("情景描述配置"),OnStateUpdate("@$property.State.Expanded = true")]
    public class ScenarioConfig : MOD_ES3Data
    {
        [LabelText("是对场景的描述")] public Boolean IsRoomScenario = true;
        
        public ScenarioData Data = new ScenarioData();

        /// <summary>
        /// 描述类型
        /// </summary>
        [LabelText("描述配置"),OnStateUpdate("@$property.State.Expanded = true")]
        public class ScenarioContentData : MOD_ES3Data
        {
            [LabelText("索引标识")]
            public String Key;
            
            /// <summary>
            /// Returns the localized text only when every entry in Checks passes for
            /// BattleHelper.MapHero, and the loop stops at the first check that fails. A null or
            /// empty Checks list counts as passing. A failed check or a null Value gives an empty
            /// string, which GetDescription then drops.
            /// </summary>
            public String GetValue()
            {
                String newValue = "";
                bool isReachCheck = true;
                if (Checks != null && Checks.Count > 0)
                {
                    for (int i = 0; i < Checks.Count; i++)
                    {
                        if (!Checks[i].IsReach(BattleHelper.MapHero))
                        {
                            isReachCheck = false;
                            break;
                        }
                    }
                }

                if (isReachCheck && Value != null)
                {
                    newValue = Value.GetValue();
                }

                return newValue;
            }
            
            [LabelText("显示条件"),OnStateUpdate("@$property.State.Expanded = true")]
            public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
            
            /// <summary>
            /// 文本
            /// </summary>
            [LabelText("文本内容")]
            public LocalizationKeyData Value = new LocalizationKeyData();
        }

        /// <summary>
        /// One edit applied by GetFinalData. Type picks add, remove or modify. Index is read only
        /// for Add, as the insert position. Data.Key names the entry to remove or replace, and it
        /// must be non-empty or the record is skipped.
        /// </summary>
        public class ScenarioRecord : MOD_ES3Data
        {
            [LabelText("修改类型")]
            public EActionType Type;
            
            [LabelText("排序")]
            public Int32 Index;
            
            public ScenarioContentData Data = new ScenarioContentData();
        }
        
        [LabelText("描述内容"),OnStateUpdate("@$property.State.Expanded = true")]
        public class ScenarioData : MOD_ES3Data
        {
            /// <summary>
            /// 情景标题
            /// </summary>
            [LabelText("情景标题")]
            public LocalizationKeyData ScenarioTitle = new LocalizationKeyData();

            /// <summary>
            /// 描述列表
            /// </summary>
            [LabelText("描述列表"),OnStateUpdate("@$property.State.Expanded = true")]
            public List<ScenarioContentData> ScenarioDescriptions = new List<ScenarioContentData>();

            /// <summary>
            /// Entries whose GetValue returns null or empty are left out, because their checks
            /// failed or they have no text, so no blank lines appear. With no visible entries the
            /// result is an empty string.
            /// </summary>
            public string GetDescription()
            {
                List<string> descList = new List<string>();
                ScenarioDescriptions.ForEach(o =>
                {
                    var value = o.GetValue();
                    if (!String.IsNullOrEmpty(value))
                    {
                        descList.Add(value);
                    }
                });

                return string.Join(Environment.NewLine, descList);
            }

            /// <summary>
            /// Records are applied in list order, so each Index refers to the list as earlier
            /// records have already changed it. Example: descriptions [A,B]; Add C at Index 1 gives
            /// [A,C,B]; a following Remove with key A gives [C,B]; a Modify with key B then puts
            /// the record's own Data in B's place. A null records list makes the foreach throw.
            /// </summary>
            public ScenarioData GetFinalData(List<ScenarioRecord> records)
            {
                var datas = GameHelper.Clone(ScenarioDescriptions);
                foreach (var record in records)
                {
                    if(String.IsNullOrEmpty(record.Data.Key))
                        continue;
                    switch (record.Type)
                    {
                        case EActionType.Add:
                            // List.Insert throws ArgumentOutOfRangeException when Index is below 0
                            // or above the current count. The object inserted is the record's Data
                            // itself.
                            datas.Insert(record.Index, record.Data);
                            break;
                        case EActionType.Remove:
                            // Only the first entry with a matching Key is removed. A key with no
                            // match moves straight on to the next record.
                            var removeInfo = datas.Find(o => o.Key == record.Data.Key);
                            if (removeInfo == null)
                                continue;
                            datas.Remove(removeInfo);
                            break;
                        case EActionType.Modify:
                            for (int i = 0; i < datas.Count; i++)
                            {
                                // Only the first entry with this Key is replaced. With no match
                                // the record has no effect.
                                if (datas[i].Key == record.Data.Key)
                                {
                                    datas[i] = record.Data;
                                    break;
                                }
                            }
                            break;
                    }
                }

                // The result keeps this instance's ScenarioTitle and takes the edited list.
                return new ScenarioData()
                {
                    ScenarioTitle = this.ScenarioTitle,
                    ScenarioDescriptions = datas
                };
            }
        }
    }
}
