/*
 * Serializes TextStoryData for Easy Save 3: an IsClearText flag, a list of MOD.SpeakerTextData and
 * a list of GamePlayEvent.BaseOption. The flag uses the bool serializer. The lists use serializers
 * that ES3TypeMgr finds for their List<T> types, and the reader chooses the same ones from the
 * generic argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"IsClearText", "Texts", "Opts"})]
	public class ES3UserType_TextStoryData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextStoryData() : base(typeof(global::TextStoryData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextStoryData)obj;

			writer.WriteProperty("IsClearText", instance.IsClearText, ES3Type_bool.Instance);
			// The serializers for both list types come from ES3TypeMgr; how their elements are
			// stored is decided by those serializers, not here.
			writer.WriteProperty("Texts", instance.Texts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.SpeakerTextData>)));
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextStoryData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsClearText":
						// A missing IsClearText entry leaves the flag at the value obj already
						// had.
						instance.IsClearText = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Texts":
						instance.Texts = reader.Read<System.Collections.Generic.List<MOD.SpeakerTextData>>();
						break;
					case "Opts":
						// Opts is declared as a list of the base option type, so that is the type
						// the reader is asked for.
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields absent from the save keep the values TextStoryData's constructor gives them.
			var instance = new global::TextStoryData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextStoryDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_TextStoryDataArray() : base(typeof(global::TextStoryData[]), ES3UserType_TextStoryData.Instance)
		{
			Instance = this;
		}
	}
}
