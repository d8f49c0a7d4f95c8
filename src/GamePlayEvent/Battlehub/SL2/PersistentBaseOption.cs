/*
 * Converts between the runtime BaseOption commands and their persistent surrogate form used by the
 * Battlehub serializer, in both directions. Each conversion asks CreatorHelper for the matching
 * concrete type, instantiates it by reflection and copies the fields across with WriteTo or
 * ReadFrom. A null result means no matching type was registered for the given object.
 */
using GamePlayEvent;
using GamePlayEvent.Record;
using ProtoBuf;
using System;
using UnityEngine;

namespace GamePlayEvent.Battlehub.SL2
{
    [ProtoContract]
    public class PersistentBaseOption<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID>
    {

        /// <summary>
        /// Turns a surrogate back into a live option: a null surrogate, or one with no matching
        /// serializable type, yields null; otherwise a fresh instance of the matched type is filled
        /// by WriteTo.
        /// </summary>
        public static implicit operator BaseOption(PersistentBaseOption<TID> surrogate)
        {
            if (surrogate == null)
            {
                return null;
            }
            var matchType = CreatorHelper.GetSerializableMatchType(surrogate);
            if(matchType == null)
            {
                return null;
            }

            var instance = Activator.CreateInstance(matchType);
            return surrogate.WriteTo(instance) as BaseOption;
        }

        /// <summary>
        /// Builds the surrogate for an option; the matched persistent type is a generic definition
        /// that is closed over TID here, so it matches this surrogate's identifier type.
        /// </summary>
        public static implicit operator PersistentBaseOption<TID>(BaseOption obj)
        {
            var matchType = CreatorHelper.GetPersistentMatchType(obj);
            if(matchType == null)
            {
                return null;
            }

            PersistentBaseOption<TID> returnObj = Activator.CreateInstance(matchType.MakeGenericType(new Type[] { typeof(TID) })) as PersistentBaseOption<TID>;
            returnObj.ReadFrom(obj);
            return returnObj;
        }
    }

}
