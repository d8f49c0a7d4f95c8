/*
 * Surrogate for TextureResourceReference that declares no protobuf members of its own, so it
 * carries only what PersistentSurrogate<TID> stores. Two implicit operators convert it to and from
 * the live type.
 */
using ProtoBuf;
using Battlehub.RTSL;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2
{
    #pragma warning disable 0649

    [ProtoContract]
    public class PersistentTextureResourceReference<TID> : PersistentSurrogate<TID>
    {
      

        public static implicit operator global::TextureResourceReference(PersistentTextureResourceReference<TID> surrogate)
        {
            // A null surrogate gives null. Otherwise WriteTo fills a new TextureResourceReference.
            return (global::TextureResourceReference)(surrogate == null ? (object)null : ((PersistentSurrogateBase)surrogate).WriteTo(new global::TextureResourceReference()));
        }

        public static implicit operator PersistentTextureResourceReference<TID>(global::TextureResourceReference obj)
        {
            // A fresh surrogate is created on every conversion and filled through ReadFrom.
            var surrogate = new PersistentTextureResourceReference<TID>();
            ((PersistentSurrogateBase)surrogate).ReadFrom(obj);
            return surrogate;
        }
    }
    #pragma warning restore 0649
}
