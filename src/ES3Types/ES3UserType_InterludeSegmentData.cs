/*
 * Writes and reads MOD.InterludeSegmentData, which nests other interlude values: audio data,
 * narrator data, role dialog data, a sprite path with a texture reference, and a list of
 * completion options. NarratorData and RoleDialog go to the serializers defined for those types in
 * this namespace, so saving a segment depends on their static Instance fields having been set.
 * Reading fills a new object by property name and skips unknown names.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types {

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Sound", "NarratorData", "RoleDialog", "SpritePath", "SpriteReference", "Complete_Opt"})]
	public class ES3UserType_MOD_InterludeSegmentData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeSegmentData() : base(typeof(MOD.InterludeSegmentData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeSegmentData)obj;
			writer.WriteProperty("Sound", instance.Sound, ES3UserType_AudioClipData.Instance);
			// The nested serializer is passed explicitly on both write and read; if its Instance
			// is still null when this runs, null is what gets passed.
			writer.WriteProperty("NarratorData", instance.NarratorData, ES3UserType_MOD_InterludeNarratorData.Instance);
			writer.WriteProperty("RoleDialog", instance.RoleDialog, ES3UserType_MOD_InterludeRoleDialogData.Instance);
			writer.WriteProperty("SpritePath", instance.SpritePath, ES3Type_string.Instance);
			// SpritePath and SpriteReference are both stored, each under its own name, and each is
			// restored independently on load.
			writer.WriteProperty("SpriteReference", instance.SpriteReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("Complete_Opt", instance.Complete_Opt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeSegmentData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Sound":
						instance.Sound = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "NarratorData":
						instance.NarratorData = reader.Read<MOD.InterludeNarratorData>(ES3UserType_MOD_InterludeNarratorData.Instance);
						break;
					case "RoleDialog":
						instance.RoleDialog = reader.Read<MOD.InterludeRoleDialogData>(ES3UserType_MOD_InterludeRoleDialogData.Instance);
						break;
					case "SpritePath":
						instance.SpritePath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SpriteReference":
						instance.SpriteReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Complete_Opt":
						instance.Complete_Opt = reader.Read<System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeSegmentData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeSegmentDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array serializer takes ES3UserType_MOD_InterludeSegmentData.Instance at construction
		/// time, so that element serializer needs to be created first.
		/// </summary>
		public ES3UserType_MOD_InterludeSegmentDataArray() : base(typeof(MOD.InterludeSegmentData[]), ES3UserType_MOD_InterludeSegmentData.Instance)
		{
			Instance = this;
		}
	}
}
