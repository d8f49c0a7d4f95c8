/*
 * Saves and loads BuffTargetAdditionalData with Easy Save 3 as four named properties and registers
 * an array serializer for it. The type is the nested one brought in by the static import of
 * MOD.BaseBuffOption. Writing nests SpecificTagData through the BuffSpecificTagData serializer.
 * Reading matches stored names, decodes the value for each known one and skips the rest.
 */
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;
using static MOD.BaseBuffOption;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"SpecificTagData",
		"CharacterIds",
		"IncludeDeath",
		"BuffId"
	})]
	public class ES3UserType_MOD_BuffTargetAdditionalData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BuffTargetAdditionalData() : base(typeof(BuffTargetAdditionalData))
		{
			ES3UserType_MOD_BuffTargetAdditionalData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			BuffTargetAdditionalData buffTargetAdditionalData = (BuffTargetAdditionalData)obj;
			// Passes ES3UserType_MOD_BuffSpecificTagData.Instance, so that serializer must already
			// exist when this write runs; the same instance decodes the value on read.
			writer.WriteProperty("SpecificTagData", buffTargetAdditionalData.SpecificTagData, ES3UserType_MOD_BuffSpecificTagData.Instance);
			writer.WriteProperty("CharacterIds", buffTargetAdditionalData.CharacterIds, ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("IncludeDeath", buffTargetAdditionalData.IncludeDeath, ES3Type_bool.Instance);
			writer.WriteProperty("BuffId", buffTargetAdditionalData.BuffId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			BuffTargetAdditionalData buffTargetAdditionalData = (BuffTargetAdditionalData)obj;
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				if (name != null)
				{
					if (!(name == "SpecificTagData"))
					{
						if (!(name == "CharacterIds"))
						{
							if (!(name == "IncludeDeath"))
							{
								if (!(name == "BuffId"))
								{
									reader.Skip();
								}
								else
								{
									buffTargetAdditionalData.BuffId = reader.Read<int>(ES3Type_int.Instance);
								}
							}
							else
							{
								buffTargetAdditionalData.IncludeDeath = reader.Read<bool>(ES3Type_bool.Instance);
							}
						}
						else
						{
							// CharacterIds is read as a List<int> and the reader chooses the
							// serializer; the write looks it up through ES3TypeMgr instead.
							buffTargetAdditionalData.CharacterIds = reader.Read<List<int>>();
						}
					}
					else
					{
						// global:: makes MOD resolve from the root namespace.
						buffTargetAdditionalData.SpecificTagData = reader.Read<global::MOD.BuffSpecificTagData>(ES3UserType_MOD_BuffSpecificTagData.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh object is filled by the overload above, so properties missing from the data
			// keep their constructor defaults.
			BuffTargetAdditionalData buffTargetAdditionalData = new BuffTargetAdditionalData();
			this.ReadObject<T>(reader, buffTargetAdditionalData);
			return buffTargetAdditionalData;
		}
	}

	public class ES3UserType_MOD_BuffTargetAdditionalDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from its static Instance here, so
		/// ES3UserType_MOD_BuffTargetAdditionalData must be constructed first.
		/// </summary>
		public ES3UserType_MOD_BuffTargetAdditionalDataArray() : base(typeof(BuffTargetAdditionalData[]), ES3UserType_MOD_BuffTargetAdditionalData.Instance)
		{
			ES3UserType_MOD_BuffTargetAdditionalDataArray.Instance = this;
		}
	}
}
