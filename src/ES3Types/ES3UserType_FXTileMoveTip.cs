/*
 * Saves and loads FXTileMoveTip components for Easy Save 3. The writer stores five fields by name,
 * and the reader assigns each recognised key back onto an existing component and skips all others.
 * The array type below takes this type's Instance as its element serializer.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Render", "Dir", "Speed", "TarSetMat", "_isSetMat", "_cacheVect", "serializationData"})]
	public class ES3UserType_FXTileMoveTip : ES3ComponentType
	{
		public static ES3Type Instance;

		public ES3UserType_FXTileMoveTip() : base(typeof(FXTileMoveTip))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (FXTileMoveTip)obj;
			// Render and TarSetMat are written as references to Unity objects, while Dir, Speed
			// and _cacheVect are written as values.
			writer.WritePropertyByRef("Render", instance.Render);
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("Speed", instance.Speed, ES3Type_float.Instance);
			writer.WritePropertyByRef("TarSetMat", instance.TarSetMat);
			writer.WriteProperty("_cacheVect", instance._cacheVect, ES3Type_Vector2.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (FXTileMoveTip)obj;
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "Render":
						// The SpriteRenderer serializer is fetched from the type manager at read
						// time, not through a static Instance field.
						instance.Render = reader.Read<SpriteRenderer>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(UnityEngine.SpriteRenderer)));
						break;
					case "Dir":
						instance.Dir = reader.Read<FXTileMoveTip.EDir>(ES3Type_enum.Instance);
						break;
					case "Speed":
						instance.Speed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "TarSetMat":
						instance.TarSetMat = reader.Read<UnityEngine.Material>(ES3Type_Material.Instance);
						break;
					case "_cacheVect":
						instance._cacheVect = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					// Skip consumes the unrecognised value so the loop stays aligned with the next
					// key.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_FXTileMoveTipArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_FXTileMoveTipArray() : base(typeof(FXTileMoveTip[]), ES3UserType_FXTileMoveTip.Instance)
		{
			Instance = this;
		}
	}
}
