/*
 * Saves and loads ItemEvent.ExploreRollCheck with Easy Save 3 as three enum properties: CheckAttr
 * (EHeroAttribute), CheckSkillId (GamePlayEvent.EExploreSkill) and CheckExtraId
 * (ERoleExtraAttribute). Each is written and read through the shared ES3Type_enum serializer. On
 * reading, the generic argument to Read picks the target enum type. The companion array type
 * handles ExploreRollCheck[] using the element type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("CheckAttr", "CheckSkillId", "CheckExtraId")]
    public class ES3UserType_ItemEvent_ExploreRollCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_ExploreRollCheck() : base(typeof(ItemEvent.ExploreRollCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.ExploreRollCheck)obj;
            
            // All three enums share one serializer instance, so the field's declared type is what
            // distinguishes them. Changing a field's enum type means changing the matching Read<T>
            // below as well.
            writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
            writer.WriteProperty("CheckSkillId", instance.CheckSkillId, ES3Type_enum.Instance);
            writer.WriteProperty("CheckExtraId", instance.CheckExtraId, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.ExploreRollCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CheckAttr":
                        instance.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "CheckSkillId":
                        instance.CheckSkillId = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "CheckExtraId":
                        instance.CheckExtraId = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // When reading into a new object, the parameterless constructor runs first, and then
            // the properties present in the data overwrite its values.
            var instance = new ItemEvent.ExploreRollCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_ExploreRollCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_ExploreRollCheckArray() : base(typeof(ItemEvent.ExploreRollCheck[]), ES3UserType_ItemEvent_ExploreRollCheck.Instance)
        {
            Instance = this;
        }
    }
}
