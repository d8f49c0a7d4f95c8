/*
 * Converts DiceCheckRecord objects to and from save data as nine named properties: an int Id, four
 * enums, two bools and two strings. Enums share one serializer on write and get their concrete
 * type back from the generic argument of each Read call. ReadObject loops over the saved names,
 * assigns each one it recognises and skips the rest. Stored order therefore doesn't matter, and a
 * save with fewer properties still loads, with the others left at construction defaults. The array
 * type applies the same serializer per element.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"Id", "RoleType", "SkillType", "IsDarkDice", "IsEnemyTarge", "DiceResult", "NodeName", "RecordType", "Key"})]
    public class ES3UserType_DiceCheckRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DiceCheckRecord() : base(typeof(global::DiceCheckRecord))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DiceCheckRecord)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("RoleType", instance.RoleType, ES3Type_enum.Instance);
            writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
            writer.WriteProperty("IsDarkDice", instance.IsDarkDice, ES3Type_bool.Instance);
            // The saved name "IsEnemyTarge" is part of the save format. It must stay identical in
            // WriteObject, ReadObject and the properties attribute for existing saves to keep this
            // value.
            writer.WriteProperty("IsEnemyTarge", instance.IsEnemyTarge, ES3Type_bool.Instance);
            writer.WriteProperty("DiceResult", instance.DiceResult, ES3Type_enum.Instance);
            writer.WriteProperty("NodeName", instance.NodeName, ES3Type_string.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DiceCheckRecord)obj;
            // When a save holds the same name twice, each read overwrites the field, so the later
            // value wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "RoleType":
                        instance.RoleType = reader.Read<global::EDiceRecordRoleType>(ES3Type_enum.Instance);
                        break;
                    case "SkillType":
                        instance.SkillType = reader.Read<global::EDiceValueType>(ES3Type_enum.Instance);
                        break;
                    case "IsDarkDice":
                        instance.IsDarkDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsEnemyTarge":
                        instance.IsEnemyTarge = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "DiceResult":
                        instance.DiceResult = reader.Read<global::EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "NodeName":
                        instance.NodeName = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<global::EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds the record with its parameterless constructor and then lets the property loop
        // fill it in.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DiceCheckRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DiceCheckRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_DiceCheckRecord.Instance as the element serializer at construction
        /// time, so the record serializer must exist first.
        /// </summary>
        public ES3UserType_DiceCheckRecordArray() : base(typeof(global::DiceCheckRecord[]), ES3UserType_DiceCheckRecord.Instance)
        {
            Instance = this;
        }
    }
}
