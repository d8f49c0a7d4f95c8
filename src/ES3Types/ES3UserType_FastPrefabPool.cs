/*
 * Saves and loads a FastPrefabPool component's Element and Content transforms by reference and its
 * PreloadAmount as an int. The attribute also lists _cachePool and serializationData, which are
 * not written here and are skipped on read. ReadComponent fills the component passed to it.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"Element",
		"Content",
		"PreloadAmount",
		"_cachePool",
		"serializationData"
	})]
	public class ES3UserType_FastPrefabPool : ES3ComponentType
	{
		public ES3UserType_FastPrefabPool() : base(typeof(FastPrefabPool))
		{
			ES3UserType_FastPrefabPool.Instance = this;
			this.priority = 1;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			FastPrefabPool fastPrefabPool = (FastPrefabPool)obj;
			// Both transforms are stored by reference rather than by contents.
			writer.WritePropertyByRef("Element", fastPrefabPool.Element);
			writer.WritePropertyByRef("Content", fastPrefabPool.Content);
			writer.WriteProperty("PreloadAmount", fastPrefabPool.PreloadAmount, ES3Type_int.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			FastPrefabPool fastPrefabPool = (FastPrefabPool)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (text == "Element")
					{
						// On read both transform fields go through ES3Type_Transform.
						fastPrefabPool.Element = reader.Read<Transform>(ES3Type_Transform.Instance);
						continue;
					}
					if (text == "Content")
					{
						fastPrefabPool.Content = reader.Read<Transform>(ES3Type_Transform.Instance);
						continue;
					}
					if (text == "PreloadAmount")
					{
						fastPrefabPool.PreloadAmount = reader.Read<int>(ES3Type_int.Instance);
						continue;
					}
				}
				reader.Skip();
			}
		}

		public static ES3Type Instance;
	}
}
