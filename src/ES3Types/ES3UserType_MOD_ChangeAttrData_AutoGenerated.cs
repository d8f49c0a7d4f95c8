/*
 * Saves and loads MOD.ChangeAttrData through Easy Save 3. WriteObject emits six named properties,
 * each with a serializer chosen for its type, and the two-argument ReadObject fills an existing
 * object from whichever named properties the stream holds. The one-argument ReadObject creates a
 * new ChangeAttrData and passes it to that overload, so both load paths share one switch. The
 * array type takes its element serializer from the static Instance field.
 */
using System;
using Sirenix.OdinInspector;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "IsTrackSource", "RoleAttr", "RoleExAttr", "RoleSkill", "RoleSystemAttr", "ExDiceData"})]
	public class ES3UserType_MOD_ChangeAttrData : ES3ObjectType
	{
		// Set by the constructor and null until one instance has been built; the array type below
		// reads it.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ChangeAttrData() : base(typeof(MOD.ChangeAttrData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var data = (MOD.ChangeAttrData)obj;
			writer.WriteProperty("IsTrackSource", data.IsTrackSource, ES3Type_bool.Instance);
			// The four role-parameter fields use closed generic types, so their serializers are
			// looked up from the type manager at write time.
			writer.WriteProperty("RoleAttr", data.RoleAttr, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.RoleParamVariableData<EHeroAttribute>)));
			writer.WriteProperty("RoleExAttr", data.RoleExAttr, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.RoleParamVariableData<ERoleExtraAttribute>)));
			writer.WriteProperty("RoleSkill", data.RoleSkill, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.RoleParamVariableData<GamePlayEvent.EExploreSkill>)));
			writer.WriteProperty("RoleSystemAttr", data.RoleSystemAttr, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.RoleParamVariableData<ERoleSystemAttribute>)));
			// ES3UserType_MOD_ExDiceData.Instance is read at the moment of writing, so that
			// serializer must already be constructed.
			writer.WriteProperty("ExDiceData", data.ExDiceData, ES3UserType_MOD_ExDiceData.Instance);
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var data = (MOD.ChangeAttrData)obj;
			// Matching is by name, so property order in the stream does not matter, and a field
			// whose name is absent keeps its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsTrackSource":
						data.IsTrackSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoleAttr":
						data.RoleAttr = reader.Read<MOD.RoleParamVariableData<EHeroAttribute>>();
						break;
					case "RoleExAttr":
						data.RoleExAttr = reader.Read<MOD.RoleParamVariableData<ERoleExtraAttribute>>();
						break;
					case "RoleSkill":
						data.RoleSkill = reader.Read<MOD.RoleParamVariableData<GamePlayEvent.EExploreSkill>>();
						break;
					case "RoleSystemAttr":
						data.RoleSystemAttr = reader.Read<MOD.RoleParamVariableData<ERoleSystemAttribute>>();
						break;
					case "ExDiceData":
						data.ExDiceData = reader.Read<MOD.ExDiceData>(ES3UserType_MOD_ExDiceData.Instance);
						break;
					default:
						// Names with no case here are skipped so the remaining properties still
						// load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var data = new MOD.ChangeAttrData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}

	public class ES3UserType_MOD_ChangeAttrDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ChangeAttrDataArray() : base(typeof(MOD.ChangeAttrData[]), ES3UserType_MOD_ChangeAttrData.Instance)
		{
			Instance = this;
		}
	}
}
