// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): the injection attributes.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>Marks the constructor used when the object is built.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute { }

    /// <summary>Marks a property or parameter to receive a newly built instance of its type.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class CreateNewAttribute : Attribute { }
}
