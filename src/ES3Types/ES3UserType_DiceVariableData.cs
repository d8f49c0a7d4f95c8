/*
 * Converts DiceVariableData objects to and from save data by writing nineteen of its
 * underscore-prefixed fields as named properties: ten ints, three bools and six lists of
 * RecordValue<int>. Stored results such as _finalValue and _recordFinalValue are written as they
 * are and assigned straight back on load; nothing in this serializer recalculates them from the
 * source lists. Loading creates the object in the one-argument ReadObject, then runs the property
 * loop, which matches each saved name to a field and skips unknown ones. The array type wraps this
 * serializer for DiceVariableData arrays.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"_exDiceCount", "_tmpExDiceCount", "_exDiceSources", "_tmpExDiceSources", "_finalValue", "_baseValue", "_recordFinalValue", "_fixedValue", "_maxValue", "_minValue", "_maxFixedValue", "_maxValueLimit", "_isExitMinMax", "_isRecordMax", "_isMaxLimit", "_sources", "_fixSources", "_maxSources", "_maxFixSources"})]
    public class ES3UserType_DiceVariableData : ES3ObjectType
    {
        // Filled by the constructor and read by the array type's constructor, which takes it as
        // its element serializer.
        public static ES3Type Instance = null;

        public ES3UserType_DiceVariableData() : base(typeof(global::DiceVariableData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DiceVariableData)obj;
            
            // Write order sets the order in which properties appear in the save. Loading matches
            // by name, though, so reordering these lines doesn't break existing saves.
            writer.WriteProperty("_exDiceCount", instance._exDiceCount, ES3Type_int.Instance);
            writer.WriteProperty("_tmpExDiceCount", instance._tmpExDiceCount, ES3Type_int.Instance);
            // Each of the six list fields fetches the List<RecordValue<int>> serializer from the
            // type manager at the moment it is written.
            writer.WriteProperty("_exDiceSources", instance._exDiceSources, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RecordValue<System.Int32>>)));
            writer.WriteProperty("_tmpExDiceSources", instance._tmpExDiceSources, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RecordValue<System.Int32>>)));
            writer.WriteProperty("_finalValue", instance._finalValue, ES3Type_int.Instance);
            writer.WriteProperty("_baseValue", instance._baseValue, ES3Type_int.Instance);
            writer.WriteProperty("_recordFinalValue", instance._recordFinalValue, ES3Type_int.Instance);
            writer.WriteProperty("_fixedValue", instance._fixedValue, ES3Type_int.Instance);
            writer.WriteProperty("_maxValue", instance._maxValue, ES3Type_int.Instance);
            writer.WriteProperty("_minValue", instance._minValue, ES3Type_int.Instance);
            // _maxFixedValue and _maxValueLimit are saved as independent ints, and no relation
            // between them is checked here.
            writer.WriteProperty("_maxFixedValue", instance._maxFixedValue, ES3Type_int.Instance);
            writer.WriteProperty("_maxValueLimit", instance._maxValueLimit, ES3Type_int.Instance);
            writer.WriteProperty("_isExitMinMax", instance._isExitMinMax, ES3Type_bool.Instance);
            writer.WriteProperty("_isRecordMax", instance._isRecordMax, ES3Type_bool.Instance);
            writer.WriteProperty("_isMaxLimit", instance._isMaxLimit, ES3Type_bool.Instance);
            writer.WriteProperty("_sources", instance._sources, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RecordValue<System.Int32>>)));
            writer.WriteProperty("_fixSources", instance._fixSources, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RecordValue<System.Int32>>)));
            writer.WriteProperty("_maxSources", instance._maxSources, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RecordValue<System.Int32>>)));
            writer.WriteProperty("_maxFixSources", instance._maxFixSources, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RecordValue<System.Int32>>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DiceVariableData)obj;
            // Fields whose names don't appear in the save keep the values the object had before
            // this loop, which for a fresh object are its constructor defaults. For example, data
            // lacking _maxValueLimit loads with that field at its default.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "_exDiceCount":
                        instance._exDiceCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_tmpExDiceCount":
                        instance._tmpExDiceCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_exDiceSources":
                        instance._exDiceSources = reader.Read<System.Collections.Generic.List<global::RecordValue<System.Int32>>>();
                        break;
                    case "_tmpExDiceSources":
                        instance._tmpExDiceSources = reader.Read<System.Collections.Generic.List<global::RecordValue<System.Int32>>>();
                        break;
                    case "_finalValue":
                        instance._finalValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_baseValue":
                        instance._baseValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_recordFinalValue":
                        instance._recordFinalValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_fixedValue":
                        instance._fixedValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_maxValue":
                        instance._maxValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_minValue":
                        instance._minValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_maxFixedValue":
                        instance._maxFixedValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_maxValueLimit":
                        instance._maxValueLimit = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_isExitMinMax":
                        instance._isExitMinMax = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_isRecordMax":
                        instance._isRecordMax = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_isMaxLimit":
                        instance._isMaxLimit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_sources":
                        // Lists are read without an explicit serializer. The reader picks one from
                        // List<RecordValue<int>>, the same closed type the writer used.
                        instance._sources = reader.Read<System.Collections.Generic.List<global::RecordValue<System.Int32>>>();
                        break;
                    case "_fixSources":
                        instance._fixSources = reader.Read<System.Collections.Generic.List<global::RecordValue<System.Int32>>>();
                        break;
                    case "_maxSources":
                        instance._maxSources = reader.Read<System.Collections.Generic.List<global::RecordValue<System.Int32>>>();
                        break;
                    case "_maxFixSources":
                        instance._maxFixSources = reader.Read<System.Collections.Generic.List<global::RecordValue<System.Int32>>>();
                        break;
                    // Unknown names, such as a property this type no longer lists, are skipped so
                    // loading continues with the next name.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates the object with its parameterless constructor and passes it to the property loop
        // above, which does all the assignment.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DiceVariableData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DiceVariableDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_DiceVariableData.Instance at construction, so the element serializer
        /// must have been built before this array serializer.
        /// </summary>
        public ES3UserType_DiceVariableDataArray() : base(typeof(global::DiceVariableData[]), ES3UserType_DiceVariableData.Instance)
        {
            Instance = this;
        }
    }
}
