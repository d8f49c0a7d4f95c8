// Stand-in for Battlehub RTSL (Battlehub.RTSL.PersistentSurrogate and the UnityEngine object surrogates): records that copy an object's state in and out for protobuf-net.
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Battlehub.RTSL
{
    public abstract class PersistentSurrogateBase
    {
        public void ReadFrom(object obj) { ReadFromImpl(obj); }
        public object WriteTo(object obj) { return WriteToImpl(obj); }
        public void GetDepsFrom(object obj, GetDepsFromContext context) { if (obj != null) GetDepsFromImpl(obj, context); }
        protected virtual void ReadFromImpl(object obj) { }
        protected virtual object WriteToImpl(object obj) { return obj; }
        protected virtual void GetDepsFromImpl(object obj, GetDepsFromContext context) { }

        protected List<T2> Assign<T1, T2>(List<T1> list, Func<T1, T2> convert)
        {
            return list == null ? null : list.Select(convert).ToList();
        }
    }

    public abstract class PersistentSurrogate<TID> : PersistentSurrogateBase
    {
        public void GetDeps(GetDepsContext<TID> context) { GetDepsImpl(context); }
        protected virtual void GetDepsImpl(GetDepsContext<TID> context) { }

        protected void AddSurrogateDeps(PersistentSurrogate<TID> surrogate, GetDepsContext<TID> context)
        {
            surrogate?.GetDeps(context);
        }

        protected void AddSurrogateDeps<T>(List<T> surrogates, GetDepsContext<TID> context) where T : PersistentSurrogate<TID>
        {
            if (surrogates != null) foreach (T s in surrogates) AddSurrogateDeps(s, context);
        }

        protected void AddSurrogateDeps<T, TS>(T obj, Func<T, TS> convert, GetDepsFromContext context) where TS : PersistentSurrogate<TID>
        {
            if (obj != null) convert(obj)?.GetDepsFrom(obj, context);
        }

        protected void AddSurrogateDeps<T, TS>(List<T> list, Func<T, TS> convert, GetDepsFromContext context) where TS : PersistentSurrogate<TID>
        {
            if (list != null) foreach (T obj in list) AddSurrogateDeps(obj, convert, context);
        }
    }

    /// <summary>Collects the ids of the assets a record refers to.</summary>
    public class GetDepsContext<TID>
    {
        public readonly HashSet<TID> Dependencies = new HashSet<TID>();
    }

    /// <summary>Collects the objects a live object refers to.</summary>
    public class GetDepsFromContext
    {
        public readonly HashSet<object> Dependencies = new HashSet<object>();
    }
}

namespace UnityEngine.Battlehub.SL2
{
    using global::Battlehub.RTSL;

    [ProtoContract]
    public class PersistentObject<TID> : PersistentSurrogate<TID>
    {
        [ProtoMember(1)] public string name;

        protected override void ReadFromImpl(object obj)
        {
            if (obj is UnityEngine.Object o) name = o.name;
        }

        protected override object WriteToImpl(object obj)
        {
            if (obj is UnityEngine.Object o) o.name = name;
            return obj;
        }
    }

    [ProtoContract] public class PersistentComponent<TID> : PersistentObject<TID> { }

    [ProtoContract]
    public class PersistentBehaviour<TID> : PersistentComponent<TID>
    {
        [ProtoMember(256)] public bool enabled;

        protected override void ReadFromImpl(object obj)
        {
            base.ReadFromImpl(obj);
            if (obj is Behaviour b) enabled = b.enabled;
        }

        protected override object WriteToImpl(object obj)
        {
            obj = base.WriteToImpl(obj);
            if (obj is Behaviour b) b.enabled = enabled;
            return obj;
        }
    }

    [ProtoContract] public class PersistentMonoBehaviour<TID> : PersistentBehaviour<TID> { }

    /// <summary>
    /// This stub has no ReadFromImpl or WriteToImpl override, unlike the surrogate RTSL generates.
    /// ReadFrom on a Vector2 leaves x and y as they were, and WriteTo hands the object back
    /// unchanged. Only the implicit operators copy the two components, and a null record converts
    /// to a zero vector.
    /// </summary>
    [ProtoContract]
    public class PersistentVector2<TID> : PersistentSurrogate<TID>
    {
        [ProtoMember(256)] public float x;
        [ProtoMember(257)] public float y;

        public static implicit operator Vector2(PersistentVector2<TID> s) { return s == null ? default : new Vector2(s.x, s.y); }
        public static implicit operator PersistentVector2<TID>(Vector2 v) { return new PersistentVector2<TID> { x = v.x, y = v.y }; }
    }

    /// <summary>
    /// As with the two-component record, this stub copies x, y and z only through its implicit
    /// operators. ReadFrom and WriteTo fall through to the base class and move no values, unlike
    /// RTSL's generated surrogate, which copies each component.
    /// </summary>
    [ProtoContract]
    public class PersistentVector3<TID> : PersistentSurrogate<TID>
    {
        [ProtoMember(256)] public float x;
        [ProtoMember(257)] public float y;
        [ProtoMember(258)] public float z;

        public static implicit operator Vector3(PersistentVector3<TID> s) { return s == null ? default : new Vector3(s.x, s.y, s.z); }
        public static implicit operator PersistentVector3<TID>(Vector3 v) { return new PersistentVector3<TID> { x = v.x, y = v.y, z = v.z }; }
    }
}
