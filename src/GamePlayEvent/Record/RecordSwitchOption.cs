/*
 * Enters one of several configured options depending on the value of a stored record. The record
 * is loaded by element key or world key, and its value is truncated to an int. That int is looked
 * up in SwitchDict, a dictionary rebuilt from the ConfigSwitchDict list on every read. A match
 * whose option is set is entered with the block flag on. The SwitchDict setter turns a dictionary
 * back into that list.
 */
namespace GamePlayEvent.Record
{
    using System.Collections.Generic;
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    using UnityEngine;
    using Newtonsoft.Json;

    [LabelText("记录值检测触发器"), HelpLink("https://docs.example/mod-options#u24uJ")]
    public class RecordSwitchOption : BaseOption
    {
        /// <summary>
        /// Scratch dictionary reused by the SwitchDict getter. It is excluded from ES3
        /// serialization and refilled on every read.
        /// </summary>
        [ES3NonSerializable]
        private Dictionary<int, IOptionFunction> _cachSwitchDict = new Dictionary<int, IOptionFunction>();
        [LabelText("标识"), ShowIf("@RecordType==ERecordType.Element")]
        public string ElementKey;
        [LabelText("索引"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords"), ShowIf("@RecordType==ERecordType.World")]
        public string WorldKey;
        [LabelText("记录类型")]
        public ERecordType RecordType;

        [LabelText("效果列表")]
        public List<RecordSwitchData> ConfigSwitchDict = new List<RecordSwitchData>();
        /// <summary>
        /// Each entry pairs a match value with the option to enter when the record's truncated
        /// value equals it.
        /// </summary>
        [LabelText("记录数据")]

        public class RecordSwitchData : MOD_ES3Data
        {
            [LabelText("匹配值")]
            public int Index;
            [LabelText("触发效果")]
            public BaseOption TarOpt = null;
        }

        [ObsoleteRead]
        public Dictionary<int, IOptionFunction> SwitchDict
        {
            get
            {
                // Recreated when null so the getter can always clear and refill it.
                if (_cachSwitchDict == null) { _cachSwitchDict = new Dictionary<int, IOptionFunction>(); }

                _cachSwitchDict.Clear();
                if (ConfigSwitchDict == null || ConfigSwitchDict.Count <= 0) { return _cachSwitchDict; }

                for (int i = 0; i < ConfigSwitchDict.Count; i++)
                {
                    RecordSwitchData data = ConfigSwitchDict[i];
                    // When two entries share an Index, the first in the list wins and later ones
                    // are ignored.
                    if (_cachSwitchDict.ContainsKey(data.Index)) continue;

                    _cachSwitchDict.Add(data.Index, data.TarOpt);
                }
                return _cachSwitchDict;
            }

            set
            {
                // A null or empty dictionary leaves the current list untouched rather than
                // clearing it.
                if (value == null || value.Count <= 0) { return; }

                ConfigSwitchDict = new List<RecordSwitchData>();

                var emtor = value.GetEnumerator();
                while (emtor.MoveNext())
                {
                    RecordSwitchData data = new RecordSwitchData();
                    data.Index = emtor.Current.Key;
                    // Values that are not BaseOption instances cast to null and are dropped from
                    // the rebuilt list.
                    data.TarOpt = emtor.Current.Value as BaseOption;
                    if (data.TarOpt == null) continue;

                    ConfigSwitchDict.Add(data);
                }
            }
        }

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MapRecordValue findReocrd = null;
            if (RecordType == ERecordType.Element)
            {
                findReocrd = RecordHelper.LoadRecord(ElementKey, RecordType, element);
            }
            else
            {
                findReocrd = RecordHelper.LoadRecord(WorldKey, RecordType, element);
            }

            // Record values are cast to int, so a value of 2.7 matches entry 2.
            // An entry whose effect is left unset runs nothing.
            if (findReocrd != null && SwitchDict.ContainsKey((int)findReocrd.Value) && SwitchDict[(int)findReocrd.Value] != null)
            {
                // SwitchDict is read several times in this check and this call, and each read
                // rebuilds it from ConfigSwitchDict.
                await SwitchDict[(int)findReocrd.Value].Enter(element, true);
            }
        }
    }
}
