/*
 * Lets Easy Save write and restore a GamePlayEvent.SetRoleLifeStateDeath as four named properties.
 * Target_Role goes through the TargetData user type and ELifeState through the shared enum
 * serializer, alongside the IsUnBlock flag and _baseKey. Reading walks the stored property names
 * and assigns each known one, so fields absent from the data keep the values the object already
 * had. The array class wraps this type's static Instance, set in its constructor, as the
 * per-element serializer.
 */
#pragma warning disable CS0104 // For Easy Save user types with the same name as Unity types (e.g. Color)

using UnityEngine;
using System;
using System.Linq;
using System.Xml.Serialization;
using TMPro;


#pragma warning restore CS0104

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
    "Target_Role",
    "ELifeState",
    "IsUnBlock",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_SetRoleLifeStateDeath : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_SetRoleLifeStateDeath() : base(typeof(GamePlayEvent.SetRoleLifeStateDeath))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.SetRoleLifeStateDeath)obj;
            
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            // ELifeState is written through the shared enum serializer. On load it is read back as
            // the global ELifeState type.
            writer.WriteProperty("ELifeState", instance.ELifeState, ES3Type_enum.Instance);
            writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.SetRoleLifeStateDeath)obj;
            // Loops over whatever properties are present, in saved order. A name absent from the
            // data is never assigned.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Role":
                        instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "ELifeState":
                        instance.ELifeState = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
                        break;
                    case "IsUnBlock":
                        instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // An unknown key has its value skipped so reading can continue with the
                        // next property.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Needs a parameterless constructor on GamePlayEvent.SetRoleLifeStateDeath; the shared
            // overload then fills the object.
            var instance = new GamePlayEvent.SetRoleLifeStateDeath();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SetRoleLifeStateDeathArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_SetRoleLifeStateDeathArray() : base(typeof(GamePlayEvent.SetRoleLifeStateDeath[]), ES3UserType_GamePlayEvent_SetRoleLifeStateDeath.Instance)
        {
            Instance = this;
        }
    }
}
