// Stand-in for Odin Serializer (Sirenix.Serialization): the attribute that marks members for serialization.
using System;

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class OdinSerializeAttribute : Attribute { }
}
