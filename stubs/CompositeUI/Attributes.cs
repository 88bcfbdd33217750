// Stand-in for the Composite UI Application Block and ObjectBuilder attributes that the module
// puts on its constructors, properties and classes. They only mark members; WorkItem reads them.
using System;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Marks a constructor parameter or property that gets a service of its type.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public class ServiceDependencyAttribute : Attribute
    {
    }
}

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>Marks the constructor the builder calls.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>Marks a property that gets a new object built in the same WorkItem.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CreateNewAttribute : Attribute
    {
    }
}

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>Marks a control as a smart part.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPartAttribute : Attribute
    {
    }
}
