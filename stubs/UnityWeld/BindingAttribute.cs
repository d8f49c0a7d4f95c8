// Stand-in for UnityWeld (UnityWeld.Binding.BindingAttribute): marks view models and their bindable members; no binder reads it here.
using System;

namespace UnityWeld.Binding
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event | AttributeTargets.Field)]
    public sealed class BindingAttribute : Attribute { }
}
