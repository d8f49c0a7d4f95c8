/*
 * Surrogate for RoleMoveStateData that declares no protobuf members of its own, so it carries only
 * what PersistentSurrogate<TID> stores. Its two implicit operators let PersistentRoleModelData
 * convert MoveStates elements in both directions with a cast.
 */
using ProtoBuf;
using Battlehub.RTSL;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2
{
    #pragma warning disable 0649

    [ProtoContract]
    public class PersistentRoleMoveStateData<TID> : PersistentSurrogate<TID>
    {
     
        /// <summary>
        /// A null surrogate gives null. Otherwise a new RoleMoveStateData is filled by WriteTo.
        /// </summary>
        public static implicit operator global::RoleMoveStateData(PersistentRoleMoveStateData<TID> surrogate)
        {
            return (global::RoleMoveStateData)(surrogate == null ? (object)null : ((PersistentSurrogateBase)surrogate).WriteTo(new global::RoleMoveStateData()));
        }

        public static implicit operator PersistentRoleMoveStateData<TID>(global::RoleMoveStateData obj)
        {
            var surrogate = new PersistentRoleMoveStateData<TID>();
            ((PersistentSurrogateBase)surrogate).ReadFrom(obj);
            return surrogate;
        }
    }
    #pragma warning restore 0649
}
