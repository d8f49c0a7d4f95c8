/*
 * Saves and loads MOD.TraitEvent.RoleCheck, which pairs several bool switches with the values they
 * refer to: role types, ally side, life state and sanity state. Writing emits all nine properties
 * regardless of which switches are on. Reading walks the stream's property names, assigns the
 * matching field and skips unknown ones. An array type over the same element serializer is
 * included.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckSelf", "RoleTypes", "CheckRoleSide", "IsAlly", "CheckLifeState", "LifeState", "CheckSanState", "SanState", "IgnoreSelf")]
	public class ES3UserType_MOD_TraitEvent_RoleCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_RoleCheck() : base(typeof(MOD.TraitEvent.RoleCheck))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.RoleCheck)obj;
			
			writer.WriteProperty("CheckSelf", instance.CheckSelf, ES3Type_bool.Instance);
			// RoleTypes is a List of ERoleType whose serializer is looked up from the generic type
			// on each write.
			writer.WriteProperty("RoleTypes", instance.RoleTypes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleType>)));
			writer.WriteProperty("CheckRoleSide", instance.CheckRoleSide, ES3Type_bool.Instance);
			// IsAlly is written even when CheckRoleSide is false, so the stored side is kept
			// whatever the switch says.
			writer.WriteProperty("IsAlly", instance.IsAlly, ES3Type_bool.Instance);
			writer.WriteProperty("CheckLifeState", instance.CheckLifeState, ES3Type_bool.Instance);
			// LifeState and SanState are stored whether or not CheckLifeState and CheckSanState
			// are set. For example, a check with CheckLifeState false still saves and restores its
			// LifeState value.
			writer.WriteProperty("LifeState", instance.LifeState, ES3Type_enum.Instance);
			writer.WriteProperty("CheckSanState", instance.CheckSanState, ES3Type_bool.Instance);
			writer.WriteProperty("SanState", instance.SanState, ES3Type_enum.Instance);
			writer.WriteProperty("IgnoreSelf", instance.IgnoreSelf, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.RoleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckSelf":
						instance.CheckSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoleTypes":
						// No serializer is given, so the reader resolves one for List of
						// ERoleType, matching the write side.
						instance.RoleTypes = reader.Read<System.Collections.Generic.List<ERoleType>>();
						break;
					case "CheckRoleSide":
						instance.CheckRoleSide = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsAlly":
						instance.IsAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckLifeState":
						instance.CheckLifeState = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "LifeState":
						instance.LifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "CheckSanState":
						instance.CheckSanState = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SanState":
						// SanState is read as ESanState and LifeState as ELifeState, because both
						// were written through the same generic enum serializer.
						instance.SanState = reader.Read<ESanState>(ES3Type_enum.Instance);
						break;
					case "IgnoreSelf":
						instance.IgnoreSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Any name not listed above is skipped, and fields missing from the stream
						// keep the constructor's defaults.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.RoleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_RoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This takes RoleCheck's static Instance, so that serializer must be constructed before
		/// this array type.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_RoleCheckArray() : base(typeof(MOD.TraitEvent.RoleCheck[]), ES3UserType_MOD_TraitEvent_RoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
