// Stand-in for ObjectBuilder as used by the Composite UI Application Block: attribute-driven creation and injection.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Creates objects and injects [ServiceDependency], [CreateNew] and [State] members for a containing work item.</summary>
    internal static class Builder
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Creates type through its [InjectionConstructor] (else parameterless, else only public) constructor.</summary>
        public static object Create(Type type, WorkItem container)
        {
            ConstructorInfo[] ctors = type.GetConstructors();
            ConstructorInfo chosen = null;
            foreach (ConstructorInfo c in ctors)
                if (c.IsDefined(typeof(InjectionConstructorAttribute), true)) { chosen = c; break; }
            if (chosen == null) chosen = type.GetConstructor(Type.EmptyTypes);
            if (chosen == null && ctors.Length == 1) chosen = ctors[0];
            if (chosen == null) throw new InvalidOperationException("No constructor of " + type + " can be used for injection.");
            ParameterInfo[] ps = chosen.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                object v = Resolve(ps[i].ParameterType, ps[i], container, true);
                if (v == null && ps[i].ParameterType.IsValueType) v = Activator.CreateInstance(ps[i].ParameterType);
                args[i] = v;
            }
            try { return chosen.Invoke(args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Injects properties, then wires the object's event publications and subscriptions.</summary>
        public static void BuildUp(object obj, WorkItem container)
        {
            List<PropertyInfo> createNew = new List<PropertyInfo>();
            foreach (PropertyInfo p in obj.GetType().GetProperties(Members))
            {
                if (p.GetIndexParameters().Length > 0 || p.GetSetMethod(true) == null) continue;
                if (p.IsDefined(typeof(CreateNewAttribute), true)) { createNew.Add(p); continue; }
                if (p.IsDefined(typeof(ServiceDependencyAttribute), true) || p.IsDefined(typeof(StateAttribute), true))
                    Set(obj, p, Resolve(p.PropertyType, p, container, false));
            }
            foreach (PropertyInfo p in createNew) Set(obj, p, Resolve(p.PropertyType, p, container, false));
            container.Broker.Register(obj, container);
        }

        private static void Set(object obj, PropertyInfo p, object value)
        {
            // This stub skips a null or mismatched value without a word and leaves the property
            // unset. In the Composite UI Application Block, a required [ServiceDependency] whose
            // service cannot be found throws instead.
            if (value == null || !p.PropertyType.IsInstanceOfType(value)) return;
            try { p.GetSetMethod(true).Invoke(obj, new object[] { value }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>The value for a parameter or property; unmarked parameters get the work item or a service when one fits.</summary>
        private static object Resolve(Type type, ICustomAttributeProvider member, WorkItem container, bool unmarkedToo)
        {
            if (member.IsDefined(typeof(CreateNewAttribute), true)) return container.Items.AddNew(type, null);
            object[] state = member.GetCustomAttributes(typeof(StateAttribute), true);
            if (state.Length > 0) return container.State[((StateAttribute)state[0]).Key];
            object[] dep = member.GetCustomAttributes(typeof(ServiceDependencyAttribute), true);
            if (dep.Length == 0 && !unmarkedToo) return null;
            Type serviceType = dep.Length > 0 && ((ServiceDependencyAttribute)dep[0]).Type != null ? ((ServiceDependencyAttribute)dep[0]).Type : type;
            if (typeof(WorkItem).IsAssignableFrom(serviceType) && serviceType.IsInstanceOfType(container)) return container;
            return container.Services.Get(serviceType);
        }
    }
}
