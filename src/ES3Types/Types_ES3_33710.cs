/*
 * Lets Easy Save 3 store RoleInheritData as two properties, a Name string and a Traits list of
 * ints, and adds an array type whose elements use this type. Loading matches properties by name
 * and skips any it does not know.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Name", "Traits"})]
	public class ES3UserType_RoleInheritData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleInheritData() : base(typeof(global::RoleInheritData)){ Instance = this; priority = 1;}
		
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::RoleInheritData)obj;
			
			writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
			// The write side looks up the Traits list type by List<int> through the type manager.
			// The read side passes no type and leaves that lookup to the reader.
			writer.WriteProperty("Traits", instance.Traits, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleInheritData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Name":
						instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Traits":
						instance.Traits = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A Traits property absent from the data leaves Traits at whatever the parameterless
			// constructor gave it.
			var instance = new global::RoleInheritData();
			ReadObject<T>(reader, instance);
			return instance;
		}

        

    
	}


	public class ES3UserType_RoleInheritDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleInheritDataArray() : base(typeof(global::RoleInheritData[]), ES3UserType_RoleInheritData.Instance)
		{
			Instance = this;
		}
	}
}
