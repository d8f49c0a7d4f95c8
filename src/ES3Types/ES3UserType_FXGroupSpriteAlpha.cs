/*
 * Saves and loads only the float Alpha of an FXGroupSpriteAlpha component. The attribute also
 * lists _sprites and serializationData, but neither method here handles them, so such keys are
 * skipped on read. ReadComponent fills the component passed to it.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"Alpha",
		"_sprites",
		"serializationData"
	})]
	public class ES3UserType_FXGroupSpriteAlpha : ES3ComponentType
	{
		public ES3UserType_FXGroupSpriteAlpha() : base(typeof(FXGroupSpriteAlpha))
		{
			ES3UserType_FXGroupSpriteAlpha.Instance = this;
			this.priority = 1;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			FXGroupSpriteAlpha fxgroupSpriteAlpha = (FXGroupSpriteAlpha)obj;
			// Alpha is the only value written for this component.
			writer.WriteProperty("Alpha", fxgroupSpriteAlpha.Alpha, ES3Type_float.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			FXGroupSpriteAlpha fxgroupSpriteAlpha = (FXGroupSpriteAlpha)obj;
			foreach (object propertyName in reader.Properties)
			{
				string text = (string)propertyName;
				if (text == "Alpha")
				{
					fxgroupSpriteAlpha.Alpha = reader.Read<float>(ES3Type_float.Instance);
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
