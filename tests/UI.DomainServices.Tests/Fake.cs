/*
 * Builds a transparent proxy for interface T with remoting's RealProxy, so any call on Object
 * comes to Invoke as a message. Invoke logs the method name and arguments under a lock, then
 * returns the answer from On. Property accesses arrive as get_ and set_ method names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

// Test double of a service interface: records each call; On[method name] answers it, else the default value.
class Fake<T> : RealProxy
{
    public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();
    public readonly Dictionary<string, Func<object[], object>> On = new Dictionary<string, Func<object[], object>>();
    public readonly T Object;

    public Fake() : base(typeof(T))
    {
        Object = (T)GetTransparentProxy();
    }

    public int Count(string name)
    {
        lock (Calls) return Calls.FindAll(c => c.Key == name).Count;
    }

    public object[] Last(string name)
    {
        // If no call has that name, FindLast yields a default pair, so Last returns null.
        lock (Calls) return Calls.FindLast(c => c.Key == name).Value;
    }

    public override IMessage Invoke(IMessage msg)
    {
        IMethodCallMessage call = (IMethodCallMessage)msg;
        lock (Calls) Calls.Add(new KeyValuePair<string, object[]>(call.MethodName, call.Args));
        Type type = ((MethodInfo)call.MethodBase).ReturnType;
        Func<object[], object> answer;
        object result = On.TryGetValue(call.MethodName, out answer) ? answer(call.Args) : null;
        // A void call returns null whatever On gives. A missing or null answer becomes the type's
        // default: a new zero value for value types, null otherwise.
        result = type == typeof(void) ? null : result ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
        return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
    }
}
