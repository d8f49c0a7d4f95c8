/*
 * Writes the RoleType enum of MOD.Buff_CurrentTargetTypeCheck into Easy Save 3 data and reads it
 * back onto a new object, with a matching array handler.
 */
using UnityEngine;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RoleType")]
	public class ES3UserType_MOD_Buff_CurrentTargetTypeCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_CurrentTargetTypeCheck() : base(typeof(MOD.Buff_CurrentTargetTypeCheck))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_CurrentTargetTypeCheck)obj;
			
			// Uses the shared enum handler; ReadObject supplies ERoleType as the generic argument
			// so the stored value comes back as that enum.
			writer.WriteProperty("RoleType", instance.RoleType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_CurrentTargetTypeCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleType":
						instance.RoleType = reader.Read<ERoleType>(ES3Type_enum.Instance);
						break;
					default:
						// Other names are skipped rather than failing the load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_CurrentTargetTypeCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_CurrentTargetTypeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element handler's Instance, which is null unless that handler was created
		/// first.
		/// </summary>
		public ES3UserType_MOD_Buff_CurrentTargetTypeCheckArray() : base(typeof(MOD.Buff_CurrentTargetTypeCheck[]), ES3UserType_MOD_Buff_CurrentTargetTypeCheck.Instance)
		{
			Instance = this;
		}
	}
}
