/*
 * Converts a VoiceDubbingForm to and from ES3 data as two named values: a module name string and a
 * list of DubbingElementData, whose serializer is looked up from ES3TypeMgr when writing. Loading
 * goes through ReadObject<T>(reader), which builds a new VoiceDubbingForm and then assigns the
 * stored keys onto it by name, skipping unknown keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ModuleName", "DubbingForm"})]
	public class ES3UserType_VoiceDubbingForm : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_VoiceDubbingForm() : base(typeof(global::VoiceDubbingForm))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::VoiceDubbingForm)obj;
			
			writer.WriteProperty("ModuleName", instance.ModuleName, ES3Type_string.Instance);
			writer.WriteProperty("DubbingForm", instance.DubbingForm, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::DubbingElementData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::VoiceDubbingForm)obj;
			foreach (var item in reader.Properties)
			{
				switch(item)
				{
					
					case "ModuleName":
						instance.ModuleName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DubbingForm":
						// The list is read with no explicit ES3 type, and it replaces any list the
						// form already held.
						instance.DubbingForm = reader.Read<System.Collections.Generic.List<global::DubbingElementData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::VoiceDubbingForm();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_VoiceDubbingFormArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from ES3UserType_VoiceDubbingForm.Instance at
		/// construction, so that type must be built first.
		/// </summary>
		public ES3UserType_VoiceDubbingFormArray() : base(typeof(global::VoiceDubbingForm[]), ES3UserType_VoiceDubbingForm.Instance)
		{
			Instance = this;
		}
	}
}
