/*
 * Saves and loads the Sprite_Render field of an FXEnemyWarnTip component. It writes the
 * SpriteRenderer by reference rather than by value. ReadComponent fills the component passed to
 * it, and no overload here creates one. Keys other than Sprite_Render, including the listed
 * serializationData, are skipped on read.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"Sprite_Render",
		"serializationData"
	})]
	public class ES3UserType_FXEnemyWarnTip : ES3ComponentType
	{
		public ES3UserType_FXEnemyWarnTip() : base(typeof(FXEnemyWarnTip))
		{
			ES3UserType_FXEnemyWarnTip.Instance = this;
			this.priority = 1;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			FXEnemyWarnTip fxenemyWarnTip = (FXEnemyWarnTip)obj;
			// WritePropertyByRef stores a reference to the renderer instead of its contents.
			writer.WritePropertyByRef("Sprite_Render", fxenemyWarnTip.Sprite_Render);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			FXEnemyWarnTip fxenemyWarnTip = (FXEnemyWarnTip)obj;
			foreach (object propertyName in reader.Properties)
			{
				string text = (string)propertyName;
				// Each name is cast from object to string; only Sprite_Render is assigned.
				if (text == "Sprite_Render")
				{
					fxenemyWarnTip.Sprite_Render = reader.Read<SpriteRenderer>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(UnityEngine.SpriteRenderer)));
				}
				else
				{
					reader.Skip();
				}
			}
		}

		public static ES3Type Instance;
	}
}
