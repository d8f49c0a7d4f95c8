/*
 * Saves and loads ItemEvent.EnemyDeathCheck with Easy Save 3 as three named properties: the int Id
 * and the bools IsAllDeath and Not. Writing emits them in the order listed in the ES3Properties
 * attribute. Reading matches each stored name to a field, so the order in the data does not
 * matter. The array type wraps the element type's static Instance, which must already be set when
 * the array type is constructed.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Id", "IsAllDeath", "Not")]
    public class ES3UserType_ItemEvent_EnemyDeathCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_EnemyDeathCheck() : base(typeof(ItemEvent.EnemyDeathCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.EnemyDeathCheck)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("IsAllDeath", instance.IsAllDeath, ES3Type_bool.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.EnemyDeathCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IsAllDeath":
                        instance.IsAllDeath = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skipping consumes the value of a name with no case here, so the loop can
                        // move on to the next property.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A fresh object starts with whatever its constructor sets, and any of the three
            // properties absent from the data keeps that value.
            var instance = new ItemEvent.EnemyDeathCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_EnemyDeathCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_EnemyDeathCheckArray() : base(typeof(ItemEvent.EnemyDeathCheck[]), ES3UserType_ItemEvent_EnemyDeathCheck.Instance)
        {
            Instance = this;
        }
    }
}
