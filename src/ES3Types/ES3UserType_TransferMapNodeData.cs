/*
 * Serialises TransferMapNodeData for the ES3 serializer as seven named properties: a node key, a
 * localised name, a bound area string, an enter-room option, a list of extra descriptions, a
 * position and a texture reference. ReadObject matches each stored name to a field and skips
 * unknown ones, and the parameterless overload creates the object before filling it. An array
 * serializer for TransferMapNodeData[] is built on this type's static Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"NodeKey", "Name", "BindArea", "EnterRoomOpt", "ExtraDesList", "Pos", "NodeReference"})]
	public class ES3UserType_TransferMapNodeData : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TransferMapNodeData() : base(typeof(global::TransferMapNodeData))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TransferMapNodeData)obj;
			
            #region Attributes
			writer.WriteProperty("NodeKey", instance.NodeKey, ES3Type_string.Instance);
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("BindArea", instance.BindArea, ES3Type_string.Instance);
			// EnterRoomOpt has no static serializer reference here, so its serializer is looked up
			// through ES3TypeMgr for GamePlayEvent.Transfer.EnterRoomOption on each write and,
			// with the same call, on each read.
			writer.WriteProperty("EnterRoomOpt", instance.EnterRoomOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.Transfer.EnterRoomOption)));
			// ExtraDesList holds TransferMapDesData entries, the type serialised by
			// ES3UserType_TransferMapDesData.
			writer.WriteProperty("ExtraDesList", instance.ExtraDesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::TransferMapDesData>)));
			writer.WriteProperty("Pos", instance.Pos, ES3Type_Vector3.Instance);
			writer.WriteProperty("NodeReference", instance.NodeReference, ES3UserType_TextureResourceReference.Instance);
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TransferMapNodeData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "NodeKey":
						instance.NodeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "BindArea":
						instance.BindArea = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EnterRoomOpt":
						instance.EnterRoomOpt = reader.Read<GamePlayEvent.Transfer.EnterRoomOption>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.Transfer.EnterRoomOption)));
						break;
					case "ExtraDesList":
						instance.ExtraDesList = reader.Read<System.Collections.Generic.List<global::TransferMapDesData>>();
						break;
					case "Pos":
						instance.Pos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "NodeReference":
						// NodeReference uses the same TextureResourceReference serializer that
						// TextureTrigger uses for DefaultTexture.
						instance.NodeReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					// Skipping unknown names lets loading continue through data that carries
					// properties this class does not list.
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TransferMapNodeData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TransferMapNodeDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element serializer's Instance at construction, which is null if that
        /// serializer has not been created yet.
        /// </summary>
        public ES3UserType_TransferMapNodeDataArray() : base(typeof(global::TransferMapNodeData[]), ES3UserType_TransferMapNodeData.Instance)
        {
            Instance = this;
        }
    }
}
