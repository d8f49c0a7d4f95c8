/*
 * Saves and restores the role model data held by an RTERoleModelConfig component. The read and
 * write methods let the base class handle inherited state first, then convert Data through the
 * implicit operators of PersistentRoleModelData. The dependency methods pass Data to
 * AddSurrogateDeps, so dependencies found in the nested lists are collected as well.
 */
using ProtoBuf;
using Battlehub.RTSL;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2
{
    #pragma warning disable 0649

    [ProtoContract]
    public class PersistentRTERoleModelConfig<TID> : PersistentMonoBehaviour<TID>
    {
        [ProtoMember(256)] public PersistentRoleModelData<TID> Data;

        protected override void ReadFromImpl(object obj)
        {
            base.ReadFromImpl(obj);
            global::RTERoleModelConfig uobj = (global::RTERoleModelConfig)obj;
            
            Data = (PersistentRoleModelData<TID>)uobj.Data;
            
        }

        protected override object WriteToImpl(object obj)
        {
            obj = base.WriteToImpl(obj);
            global::RTERoleModelConfig uobj = (global::RTERoleModelConfig)obj;
            
            // The surrogate-to-RoleModelData operator returns null for a null surrogate, so a
            // missing Data here clears the component's Data.
            uobj.Data = (global::RoleModelData)Data;
            
            return uobj;
        }

        protected override void GetDepsImpl(GetDepsContext<TID> context)
        {
            base.GetDepsImpl(context);
            AddSurrogateDeps(Data, context);
        }

        protected override void GetDepsFromImpl(object obj, GetDepsFromContext context)
        {
            base.GetDepsFromImpl(obj, context);
            global::RTERoleModelConfig uobj = (global::RTERoleModelConfig)obj;
            AddSurrogateDeps(uobj.Data, x => (PersistentRoleModelData<TID>)(x), context);

        }
    }
    #pragma warning restore 0649
}
