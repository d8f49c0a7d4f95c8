/*
 * Surrogate for SpriteAnimationData that declares no protobuf members of its own, so it keeps only
 * base-class state. Its implicit operators let PersistentRoleModelData convert each AnimationList
 * element in both directions with a cast.
 */
using ProtoBuf;
using Battlehub.RTSL;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2
{
    #pragma warning disable 0649

    [ProtoContract]
    public class PersistentSpriteAnimationData<TID> : PersistentSurrogate<TID>
    {
      

        public static implicit operator global::SpriteAnimationData(PersistentSpriteAnimationData<TID> surrogate)
        {
            // A null surrogate gives null. Otherwise WriteTo fills a newly created
            // SpriteAnimationData.
            return (global::SpriteAnimationData)(surrogate == null ? (object)null : ((PersistentSurrogateBase)surrogate).WriteTo(new global::SpriteAnimationData()));
        }

        public static implicit operator PersistentSpriteAnimationData<TID>(global::SpriteAnimationData obj)
        {
            var surrogate = new PersistentSpriteAnimationData<TID>();
            ((PersistentSurrogateBase)surrogate).ReadFrom(obj);
            return surrogate;
        }
    }
    #pragma warning restore 0649
}
