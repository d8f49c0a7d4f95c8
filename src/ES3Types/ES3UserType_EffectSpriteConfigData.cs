/*
 * Serializes EffectSpriteConfigData: an animation name string, a loop flag and a list of
 * ExtraAnimSpriteConfigData entries. The list is written with a serializer fetched from ES3TypeMgr
 * for List<ExtraAnimSpriteConfigData> and read back by generic type. Each entry therefore goes
 * through whatever serializer the type manager holds for that element type. The array wrapper
 * shares the element serializer's Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"AnimName", "IsLoop", "ExtraAnims"})]
	public class ES3UserType_EffectSpriteConfigData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_EffectSpriteConfigData() : base(typeof(EffectSpriteConfigData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (EffectSpriteConfigData)obj;
            
            writer.WriteProperty("AnimName", instance.AnimName, ES3Type_string.Instance);
			writer.WriteProperty("IsLoop", instance.IsLoop, ES3Type_bool.Instance);
			// An empty list and a missing list behave differently on load. A stored empty list is
			// assigned, while a missing one leaves ExtraAnims as constructed.
			writer.WriteProperty("ExtraAnims", instance.ExtraAnims, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ExtraAnimSpriteConfigData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (EffectSpriteConfigData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "AnimName":
						instance.AnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsLoop":
						instance.IsLoop = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ExtraAnims":
						// The whole list is replaced, not merged into any list the instance
						// already holds.
						instance.ExtraAnims = reader.Read<System.Collections.Generic.List<ExtraAnimSpriteConfigData>>();
						break;
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new EffectSpriteConfigData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_EffectSpriteConfigDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_EffectSpriteConfigDataArray() : base(typeof(EffectSpriteConfigData[]), ES3UserType_EffectSpriteConfigData.Instance)
		{
			Instance = this;
		}
	}
}
