/*
 * An Easy Save 3 type for SanStateRangeData, which holds three upper limits, each a
 * VariableData<int>. WriteObject stores them under their field names, using the serializer the
 * type manager returns for that generic type. ReadObject assigns whichever limits the stored data
 * contains. The parameterless ReadObject creates a fresh SanStateRangeData and fills it through
 * the same populating method.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SanCollapseUpperLimit", "SanWeakUpperLimit", "SanNormalUpperLimit")]
	public class ES3UserType_SanStateRangeData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SanStateRangeData() : base(typeof(global::SanStateRangeData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (global::SanStateRangeData)obj;
            
			// All three limits use the serializer the type manager returns for VariableData<int>.
			// The matching reads call Read with no serializer and let the reader resolve the type.
			writer.WriteProperty("SanCollapseUpperLimit", instance.SanCollapseUpperLimit, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::VariableData<System.Int32>)));
			writer.WriteProperty("SanWeakUpperLimit", instance.SanWeakUpperLimit, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::VariableData<System.Int32>)));
			writer.WriteProperty("SanNormalUpperLimit", instance.SanNormalUpperLimit, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::VariableData<System.Int32>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SanStateRangeData)obj;
            
            // A limit missing from the stored data keeps its existing value. When called from the
            // creating overload, that is the constructor's default.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
					
					case "SanCollapseUpperLimit":
						instance.SanCollapseUpperLimit = reader.Read<global::VariableData<System.Int32>>();
						break;
					case "SanWeakUpperLimit":
						instance.SanWeakUpperLimit = reader.Read<global::VariableData<System.Int32>>();
						break;
					case "SanNormalUpperLimit":
						instance.SanNormalUpperLimit = reader.Read<global::VariableData<System.Int32>>();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
		}

		/// <summary>
		/// This creates the instance that the populating overload then fills. Limits that were not
		/// stored stay at their defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::SanStateRangeData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_SanStateRangeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SanStateRangeDataArray() : base(typeof(global::SanStateRangeData[]), ES3UserType_SanStateRangeData.Instance)
		{
			Instance = this;
		}
	}
}
