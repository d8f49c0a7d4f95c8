/*
 * Handles Easy Save 3 reads and writes of MOD.TraitEvent.ChangeBuffLayer, storing the buff id as
 * an integer and the layer count as a MOD.MODValue, with an array serializer over the same element
 * type. Both directions pass ES3UserType_MOD_MODValue.Instance explicitly, reading that static
 * field at each call rather than at construction.
 */
using UnityEngine;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"BuffId", "LayerCount"})]
	public class ES3UserType_MOD_TraitEvent_ChangeBuffLayer : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_ChangeBuffLayer() : base(typeof(MOD.TraitEvent.ChangeBuffLayer)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.ChangeBuffLayer)obj;
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            // LayerCount is nested as a whole object through the MODValue serializer rather than
            // flattened into this type's properties.
            writer.WriteProperty("LayerCount", instance.LayerCount, ES3UserType_MOD_MODValue.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.ChangeBuffLayer)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "LayerCount":
                        instance.LayerCount = reader.Read<MOD.MODValue>(ES3UserType_MOD_MODValue.Instance);
                        break;
                    // Unrecognised names are skipped along with their values, so data saved with
                    // extra fields still loads.
                    default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ChangeBuffLayer();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_ChangeBuffLayerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_ChangeBuffLayerArray() : base(typeof(MOD.TraitEvent.ChangeBuffLayer[]), ES3UserType_MOD_TraitEvent_ChangeBuffLayer.Instance)
		{
			Instance = this;
		}
	}
}
