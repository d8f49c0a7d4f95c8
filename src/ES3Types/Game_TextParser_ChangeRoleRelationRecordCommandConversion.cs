/*
 * Lets Easy Save handle ChangeRoleRelationRecordCommandConversion objects and arrays of them
 * without storing any fields. Writing emits nothing for the object. Reading walks every property
 * name found in the saved data and skips each value, so a loaded object holds only what its
 * parameterless constructor sets. The array serializer takes the element serializer from the
 * static Instance when it is built, so the element serializer has to be constructed first.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's code stripping from removing this class and its constructor.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_ChangeRoleRelationRecordCommandConversion : ES3ObjectType
    {
        /// <summary>
        /// Each construction overwrites this field, and the array serializer below reads it.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ChangeRoleRelationRecordCommandConversion() : base(typeof(Game.TextParser.ChangeRoleRelationRecordCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.ChangeRoleRelationRecordCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.ChangeRoleRelationRecordCommandConversion)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
            default:
                reader.Skip();
                break;
            }
            }
        }

        /// <summary>
        /// Creates the object with its parameterless constructor, then passes it to the in-place
        /// overload, which only consumes the saved values.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.ChangeRoleRelationRecordCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_ChangeRoleRelationRecordCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ChangeRoleRelationRecordCommandConversionArray() : base(typeof(Game.TextParser.ChangeRoleRelationRecordCommandConversion[]), ES3UserType_Game_TextParser_ChangeRoleRelationRecordCommandConversion.Instance){Instance = this;}

        
    }
}
