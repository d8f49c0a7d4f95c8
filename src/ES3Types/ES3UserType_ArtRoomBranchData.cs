/*
 * Easy Save 3 serializer for ArtRoomBranchData. It saves the UseBranchIds list of ints and the
 * Node Transform, then restores both by property name and skips unknown names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"UseBranchIds", "Node"})]
    public class ES3UserType_ArtRoomBranchData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ArtRoomBranchData() : base(typeof(ArtRoomBranchData)){ Instance = this; priority = 1;}

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ArtRoomBranchData)obj;
            
            writer.WriteProperty("UseBranchIds", instance.UseBranchIds, ES3TypeMgr.GetES3Type(typeof(List<int>)));
            // Node is written by reference instead of having its contents copied inline.
            writer.WritePropertyByRef("Node", instance.Node);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ArtRoomBranchData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "UseBranchIds":
                        instance.UseBranchIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "Node":
                        // Read with the explicit Transform serializer, which pairs with the
                        // by-reference write.
                        instance.Node = reader.Read<Transform>(ES3Type_Transform.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new instance is built, then populated by name through the overload above.
            var instance = new ArtRoomBranchData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
