/*
 * Persists SpriteAnimData with Easy Save 3 as four named properties: a float speed, two bool
 * switches and the animation name string. Unlike the option serializers beside it, it stores no
 * _baseKey. Writes emit all four properties in a fixed order, while reads accept them in any order
 * and ignore names they do not know.
 */
using GamePlayEvent;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "AnimSpeed", "IsEndToDefault", "UseDefaultAnimInBattle", "SpriteAnimName" })]
    public class ES3UserType_GamePlayEvent_SpriteAnimData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_SpriteAnimData() : base(typeof(SpriteAnimData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (SpriteAnimData)obj;
            // Each property name here must match its case in ReadObject exactly. Renaming one side
            // alone makes saved values fall to the skip branch on load.
            writer.WriteProperty("AnimSpeed", instance.AnimSpeed, ES3Type_float.Instance);
            writer.WriteProperty("IsEndToDefault", instance.IsEndToDefault, ES3Type_bool.Instance);
            writer.WriteProperty("UseDefaultAnimInBattle", instance.UseDefaultAnimInBattle, ES3Type_bool.Instance);
            writer.WriteProperty("SpriteAnimName", instance.SpriteAnimName, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SpriteAnimData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "AnimSpeed":
                        instance.AnimSpeed = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "IsEndToDefault":
                        instance.IsEndToDefault = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "UseDefaultAnimInBattle":
                        instance.UseDefaultAnimInBattle = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SpriteAnimName":
                        instance.SpriteAnimName = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip consumes the value of a property this type does not recognise, so
                        // the loop can carry on with the next name.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Properties missing from the data keep whatever new SpriteAnimData() assigns.
            var instance = new SpriteAnimData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SpriteAnimDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer must exist before this array type is built, or the Instance
        /// passed here is null.
        /// </summary>
        public ES3UserType_GamePlayEvent_SpriteAnimDataArray() : base(typeof(SpriteAnimData[]), ES3UserType_GamePlayEvent_SpriteAnimData.Instance)
        {
            Instance = this;
        }
    }
}
