/*
 * Saves and restores the two string keys of an RTE_AutoLoad component as protobuf members 256 and
 * 257. Both methods call the base class first, so inherited state is read or written before these
 * keys. WriteToImpl returns the object that the base handed back.
 */
using ProtoBuf;
using System;
using Battlehub.RTSL;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2
{
    #pragma warning disable 0649

    [ProtoContract]
    public class PersistentRTE_AutoLoad<TID> : PersistentMOD_MonoBehaviour<TID>
    {
        [ProtoMember(256)] public System.String ModuleKey;
        [ProtoMember(257)] public System.String RoomKey;

        protected override void ReadFromImpl(object obj)
        {
            base.ReadFromImpl(obj);
            global::RTE_AutoLoad uobj = (global::RTE_AutoLoad)obj;
            
            ModuleKey = uobj.ModuleKey;
            
            RoomKey = uobj.RoomKey;
            
        }

        protected override object WriteToImpl(object obj)
        {
            obj = base.WriteToImpl(obj);
            global::RTE_AutoLoad uobj = (global::RTE_AutoLoad)obj;
            
            uobj.ModuleKey = ModuleKey;
            
            uobj.RoomKey = RoomKey;
            
            return uobj;
        }
    }
    #pragma warning restore 0649
}
