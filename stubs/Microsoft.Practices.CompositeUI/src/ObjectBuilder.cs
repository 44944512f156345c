// Stand-in for Microsoft.Practices.ObjectBuilder (the CAB object builder), written from the project's callers:
// [InjectionConstructor], [CreateNew] and the Builder handed to AddBuilderStrategies. The Builder
// makes and builds up the objects of a WorkItem tree: constructor ([InjectionConstructor], else the parameterless
// one, else the only one) with its parameters resolved like [ServiceDependency] or [CreateNew] ones, then the
// [ServiceDependency] properties (a WorkItem-typed one gets the WorkItem, a missing service is an error unless the
// dependency is not Required) and the [CreateNew] properties (a new object built the same way), then the event broker,
// the command handlers, the workspaces and smart part placeholders in a control's tree, and last a WorkItem's OnBuiltUp. TearDown
// undoes the wiring.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Microsoft.Practices.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class CreateNewAttribute : Attribute
    {
    }

    public class Builder
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly ConditionalWeakTable<object, Built> _built = new ConditionalWeakTable<object, Built>();

        // What building an object did, to be undone when it leaves its WorkItem.
        private sealed class Built
        {
            public readonly List<Action> Undo = new List<Action>();
            public List<object> Created;
        }

        internal object BuildNew(Type type, WorkItem workItem, string id)
        {
            ConstructorInfo constructor = null;
            foreach (ConstructorInfo c in type.GetConstructors())
            {
                if (c.IsDefined(typeof(InjectionConstructorAttribute), false))
                {
                    constructor = c;
                }
            }
            constructor = constructor ?? type.GetConstructor(Type.EmptyTypes) ?? (type.GetConstructors().Length == 1 ? type.GetConstructors()[0] : null);
            if (constructor == null)
            {
                throw new InvalidOperationException(type.FullName + " has no constructor the builder can choose.");
            }
            List<object> created = new List<object>();
            ParameterInfo[] parameters = constructor.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                args[i] = Resolve(parameters[i].ParameterType, parameters[i].IsDefined(typeof(CreateNewAttribute), false), workItem, created);
            }
            object item = Call(() => constructor.Invoke(args));
            BuildUp(item, workItem, id, created);
            return item;
        }

        internal void BuildUp(object item, WorkItem workItem, string id)
        {
            BuildUp(item, workItem, id, new List<object>());
        }

        internal void TearDown(object item)
        {
            Built built;
            if (!_built.TryGetValue(item, out built))
            {
                return;
            }
            _built.Remove(item);
            foreach (Action undo in built.Undo)
            {
                undo();
            }
            foreach (object created in built.Created)
            {
                TearDown(created);
            }
        }

        // An object is built once, in the first WorkItem it joins.
        private void BuildUp(object item, WorkItem workItem, string id, List<object> created)
        {
            Built built;
            if (_built.TryGetValue(item, out built))
            {
                return;
            }
            built = new Built { Created = created };
            _built.Add(item, built);
            WorkItem child = item as WorkItem;
            if (child != null && child != workItem)
            {
                child.Parent = workItem;
            }
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                bool createNew = Attribute.IsDefined(property, typeof(CreateNewAttribute));
                ServiceDependencyAttribute dependency = (ServiceDependencyAttribute)Attribute.GetCustomAttribute(property, typeof(ServiceDependencyAttribute));
                if (createNew || (dependency != null && (dependency.Required || workItem.Services.Get(property.PropertyType, false) != null)))
                {
                    object value = Resolve(property.PropertyType, createNew, workItem, created);
                    Call(() => { property.SetValue(item, value, null); return null; });
                }
            }
            EventTopic.Wire(item, workItem, built.Undo);
            Command.Wire(item, workItem, built.Undo);
            Control control = item as Control;
            if (control != null)
            {
                SmartPartPlaceholder.Wire(control, workItem);
            }
            if (child != null)
            {
                child.OnBuiltUp(id);
            }
        }

        private object Resolve(Type type, bool createNew, WorkItem workItem, List<object> created)
        {
            if (createNew)
            {
                object item = BuildNew(type, workItem, null);
                created.Add(item);
                return item;
            }
            if (type.IsInstanceOfType(workItem))
            {
                return workItem;
            }
            return workItem.Services.Get(type, true);
        }

        // Lets the exception of a constructor or setter through as it was thrown.
        private static object Call(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        // The instance methods and events a type and its base types declare, public or not.
        internal static IEnumerable<MethodInfo> Methods(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(Declared))
                {
                    yield return method;
                }
            }
        }

        internal static IEnumerable<EventInfo> Events(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (EventInfo e in t.GetEvents(Declared))
                {
                    yield return e;
                }
            }
        }
    }
}
