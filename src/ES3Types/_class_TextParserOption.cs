/*
 * Easy Save 3 serializer for TextParserOption: a Content string, a list of BaseOption entries, a
 * list of BaseLine entries from Game.TextParser, and _baseKey. Both lists get their serializers
 * from ES3TypeMgr by list type on write, and by generic argument on read.
 */
using ES3Internal;
using Game.TextParser;
using GamePlayEvent;
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "Content", "OptLines", "List", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_TextParserOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TextParserOption() : base(typeof(TextParserOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (TextParserOption)obj;
            writer.WriteProperty("Content", instance.Content, ES3Type_string.Instance);
            writer.WriteProperty("OptLines", instance.OptLines, ES3TypeMgr.GetES3Type(typeof(List<BaseOption>)));
            // The property name List is a plain string key with no link to the List<T> type. It
            // must stay identical in the read case below.
            writer.WriteProperty("List", instance.List, ES3TypeMgr.GetES3Type(typeof(List<BaseLine>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (TextParserOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Content":
                        instance.Content = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "OptLines":
                        instance.OptLines = reader.Read<List<BaseOption>>();
                        break;
                    case "List":
                        // OptLines and List are loaded independently, so a save holding only
                        // OptLines leaves List as the constructor set it.
                        instance.List = reader.Read<List<BaseLine>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new TextParserOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TextParserOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's static Instance at construction, which is null until
        /// ES3UserType_GamePlayEvent_TextParserOption has been created.
        /// </summary>
        public ES3UserType_GamePlayEvent_TextParserOptionArray() : base(typeof(TextParserOption[]), ES3UserType_GamePlayEvent_TextParserOption.Instance)
        {
            Instance = this;
        }
    }
}
