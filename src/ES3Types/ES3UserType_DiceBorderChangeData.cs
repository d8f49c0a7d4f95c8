/*
 * Converts DiceBorderChangeData objects to and from save data. Four of its five properties are
 * enums, each written through the shared enum serializer and read back as its own enum type, taken
 * from the generic argument. ChangeValue is a VariableData<int> handled by whichever serializer
 * the type manager holds for it. ReadObject fills an object by saved property name, creating a new
 * one when none is supplied, and the array type applies this serializer per element.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"DiceType", "Attribute", "Skill", "ExtraAttr", "ChangeValue"})]
    public class ES3UserType_DiceBorderChangeData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DiceBorderChangeData() : base(typeof(global::DiceBorderChangeData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DiceBorderChangeData)obj;
            
            // Enum values share one serializer on write, so the field's declared type, not this
            // line, decides which enum the value becomes on load.
            writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
            // The serializer for VariableData<int> is looked up on each write. The read below
            // instead gets one from its generic argument rather than passing it.
            writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::VariableData<System.Int32>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DiceBorderChangeData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "DiceType":
                        instance.DiceType = reader.Read<global::EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "Attribute":
                        instance.Attribute = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Skill":
                        instance.Skill = reader.Read<global::GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "ExtraAttr":
                        instance.ExtraAttr = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "ChangeValue":
                        instance.ChangeValue = reader.Read<global::VariableData<System.Int32>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Makes a new DiceBorderChangeData first, so any property missing from the save keeps the
        // value that constructor gives it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DiceBorderChangeData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DiceBorderChangeDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DiceBorderChangeDataArray() : base(typeof(global::DiceBorderChangeData[]), ES3UserType_DiceBorderChangeData.Instance)
        {
            Instance = this;
        }
    }
}
