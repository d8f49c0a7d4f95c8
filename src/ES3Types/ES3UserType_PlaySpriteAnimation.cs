/*
 * Saves and loads PlaySpriteAnimation components with Easy Save, along with an array handler for
 * them. As a component handler, it writes and reads fields of a component instance it is given and
 * never constructs one itself. WriteComponent writes six members, and ReadComponent matches each
 * stored name back to one of them. The animation list goes through a List handler fetched from the
 * type manager; strings, bools and the float speed use their built-in handlers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// Of the sixteen names listed here, only the six written in WriteComponent have cases on read.
	/// Any other stored name reaches the default branch.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"AnimationList", "CurrentPlayAnimKey", "_currentAnimation", "DefaultName", "IsAwakePlay", "IsRandomNoise", "AnimSpeed", "_render", "_childRenders", "_imageRender", "_fxObject", "_index", "_time", "CurDuration", "OpenImportSet", "FolderPath"})]
	public class ES3UserType_PlaySpriteAnimation : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PlaySpriteAnimation() : base(typeof(PlaySpriteAnimation))
		{ 
			Instance = this;
			priority = 1;
		}


		// Members are written in a fixed order, but reading matches by name, so changing this
		// order does not affect existing data.
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
            var instance = (PlaySpriteAnimation)obj;
			// Only the animation list, names, flags and speed are
			// written; runtime references are rebuilt by the component itself.
			writer.WriteProperty("AnimationList", instance.AnimationList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<SpriteAnimationData>)));
			writer.WriteProperty("CurrentPlayAnimKey", instance.CurrentPlayAnimKey, ES3Type_string.Instance);
			writer.WriteProperty("DefaultName", instance.DefaultName, ES3Type_string.Instance);
			writer.WriteProperty("IsAwakePlay", instance.IsAwakePlay, ES3Type_bool.Instance);
			writer.WriteProperty("IsRandomNoise", instance.IsRandomNoise, ES3Type_bool.Instance);
			writer.WriteProperty("AnimSpeed", instance.AnimSpeed, ES3Type_float.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
            var instance = (PlaySpriteAnimation)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "AnimationList":
						// The List<SpriteAnimationData> handler is resolved from the generic
						// argument, so each element is rebuilt by whatever handler serves
						// SpriteAnimationData.
						instance.AnimationList = reader.Read<System.Collections.Generic.List<SpriteAnimationData>>();
						break;
					case "CurrentPlayAnimKey":
						instance.CurrentPlayAnimKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DefaultName":
						instance.DefaultName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsAwakePlay":
						instance.IsAwakePlay = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRandomNoise":
						instance.IsRandomNoise = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AnimSpeed":
						instance.AnimSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					// Skipping keeps the reader aligned when the data holds names this handler
					// does not restore.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_PlaySpriteAnimationArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The PlaySpriteAnimation handler's Instance is passed as the element type when this
		/// constructor runs, so that handler must be built first.
		/// </summary>
		public ES3UserType_PlaySpriteAnimationArray() : base(typeof(PlaySpriteAnimation[]), ES3UserType_PlaySpriteAnimation.Instance)
		{
			Instance = this;
		}
	}
}
