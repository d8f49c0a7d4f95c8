/*
 * Saves and loads PostProcessAutoAdjust components with Easy Save, along with an array handler.
 * The component handler writes ResPath as a string and Lists as a list of GameObjects. On read, it
 * assigns those two by name on the component instance it is given, since no creation override
 * exists here.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// Four names are listed, but only ResPath and Lists are written and given read cases.
	/// _postProcessVolume and serializationData fall to the default branch if they appear.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ResPath", "Lists", "_postProcessVolume", "serializationData"})]
	public class ES3UserType_PostProcessAutoAdjust : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PostProcessAutoAdjust() : base(typeof(PostProcessAutoAdjust))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
            var instance = (PostProcessAutoAdjust)obj;
			writer.WriteProperty("ResPath", instance.ResPath, ES3Type_string.Instance);
			// The List<GameObject> handler comes from the type manager, and that handler
			// determines how each GameObject entry is stored.
			writer.WriteProperty("Lists", instance.Lists, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GameObject>)));
		}

		// The component already exists on its GameObject, so reading only overwrites fields that
		// are present in the data.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
            var instance = (PostProcessAutoAdjust)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "ResPath":
						instance.ResPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Lists":
						instance.Lists = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_PostProcessAutoAdjustArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_PostProcessAutoAdjustArray() : base(typeof(PostProcessAutoAdjust[]), ES3UserType_PostProcessAutoAdjust.Instance)
		{
			Instance = this;
		}
	}
}
