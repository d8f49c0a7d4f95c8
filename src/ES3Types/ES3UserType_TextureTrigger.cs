/*
 * Teaches the ES3 serializer how to save and load TextureTrigger objects as two named properties,
 * and how to handle arrays of them. WriteObject emits DefaultTexture through the
 * TextureResourceReference serializer and TextureTriggers through whatever serializer the type
 * manager resolves for the list type. ReadObject walks the property names the stream holds and
 * assigns each matching field. The parameterless ReadObject builds a fresh TextureTrigger and
 * delegates to the populating overload.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"DefaultTexture", "TextureTriggers"})]
	public class ES3UserType_TextureTrigger : ES3ObjectType
	{
        // Set by the constructor, so it stays null until the library creates this serializer;
        // other serializers, such as the array type below, read it.
        public static ES3Type Instance = null;

        public ES3UserType_TextureTrigger() : base(typeof(global::TextureTrigger))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TextureTrigger)obj;
			
            #region Attributes
			writer.WriteProperty("DefaultTexture", instance.DefaultTexture, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("TextureTriggers", instance.TextureTriggers, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RoomTextureTriggerData>)));
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TextureTrigger)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "DefaultTexture":
						instance.DefaultTexture = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "TextureTriggers":
						instance.TextureTriggers = reader.Read<System.Collections.Generic.List<global::RoomTextureTriggerData>>();
						break;
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TextureTrigger();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TextureTriggerArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_TextureTriggerArray() : base(typeof(global::TextureTrigger[]), ES3UserType_TextureTrigger.Instance)
        {
            Instance = this;
        }
    }
}
