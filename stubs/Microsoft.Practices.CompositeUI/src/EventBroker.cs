// Stand-in for Microsoft.Practices.CompositeUI.EventBroker (CAB), written from the project's callers. When an object
// is built, each [EventPublication(topic, scope)] event gets the broker's handler (so raising it without a
// subscriber is safe) and each [EventSubscription(topic[, thread])] method joins the topic. Raising the event calls
// the subscribers that the scope reaches (Global: all; WorkItem: the publisher's WorkItem; Descendants: it and its
// children) on the publisher's thread, a pool thread, or the thread that made the root WorkItem (UserInterface).
// A disabled topic delivers nothing. Exceptions of subscribers come back to the publisher as EventTopicException.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>
    /// Building an object turns each published event into a Publication&lt;TArgs&gt; sink whose
    /// Fire is added to that event, and each subscribing method into a Subscription record on its
    /// topic; both are paired with undo actions that the Builder runs at TearDown. Firing copies
    /// the subscription list under its lock, so wiring or teardown on another thread does not
    /// disturb a delivery in progress.
    /// </summary>
    public enum PublicationScope
    {
        Global,
        WorkItem,
        Descendants
    }

    public enum ThreadOption
    {
        Publisher,
        Background,
        UserInterface
    }

    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public sealed class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic, PublicationScope scope)
        {
            Topic = topic;
            Scope = scope;
        }

        public string Topic { get; private set; }
        public PublicationScope Scope { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic)
            : this(topic, ThreadOption.Publisher)
        {
        }

        public EventSubscriptionAttribute(string topic, ThreadOption thread)
        {
            Topic = topic;
            Thread = thread;
        }

        public string Topic { get; private set; }
        public ThreadOption Thread { get; private set; }
    }

    public class EventBrokerException : Exception
    {
        public EventBrokerException(string message)
            : base(message)
        {
        }
    }

    public class EventTopicException : Exception
    {
        /// <summary>
        /// This stub keeps only the first subscriber failure, as the message and the inner
        /// exception. CAB's EventTopicException also carries the whole list of failures in its
        /// Exceptions collection.
        /// </summary>
        internal EventTopicException(EventTopic topic, IList<Exception> exceptions)
            : base("Subscribers of the event topic \"" + topic.Name + "\" failed: " + exceptions[0].Message, exceptions[0])
        {
        }
    }

    public class EventTopic
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        private sealed class Subscription
        {
            public object Subscriber;
            public MethodInfo Handler;
            public ThreadOption Thread;
            public WorkItem WorkItem;
        }

        // The handler given to a publishing event; TArgs is the event's argument type.
        private sealed class Publication<TArgs>
        {
            private readonly EventTopic _topic;
            private readonly WorkItem _workItem;
            private readonly PublicationScope _scope;

            public Publication(EventTopic topic, WorkItem workItem, PublicationScope scope)
            {
                _topic = topic;
                _workItem = workItem;
                _scope = scope;
            }

            public void Fire(object sender, TArgs e)
            {
                _topic.Fire(sender, e, _workItem, _scope);
            }
        }

        internal EventTopic(string name)
        {
            Name = name;
            Enabled = true;
        }

        public string Name { get; private set; }
        public bool Enabled { get; set; }

        internal void Fire(object sender, object e, WorkItem source, PublicationScope scope)
        {
            if (!Enabled)
            {
                return;
            }
            Subscription[] subscriptions;
            lock (_subscriptions)
            {
                subscriptions = _subscriptions.ToArray();
            }
            WorkItem root = source.RootWorkItem;
            List<Exception> errors = new List<Exception>();
            foreach (Subscription subscription in subscriptions)
            {
                if (!Reaches(scope, source, subscription.WorkItem))
                {
                    continue;
                }
                Subscription s = subscription;
                object[] args = { sender, e };
                if (s.Thread == ThreadOption.Background)
                {
                    ThreadPool.QueueUserWorkItem(state => Deliver(s, args, null));
                }
                else if (s.Thread == ThreadOption.UserInterface && Thread.CurrentThread != root.UIThread)
                {
                    root.UIContext.Send(state => Deliver(s, args, errors), null);
                }
                else
                {
                    Deliver(s, args, errors);
                }
            }
            if (errors.Count > 0)
            {
                throw new EventTopicException(this, errors);
            }
        }

        private static bool Reaches(PublicationScope scope, WorkItem source, WorkItem target)
        {
            if (scope == PublicationScope.Global)
            {
                return true;
            }
            if (scope == PublicationScope.WorkItem)
            {
                return target == source;
            }
            for (WorkItem w = target; w != null; w = w.Parent)
            {
                if (w == source)
                {
                    return true;
                }
            }
            return false;
        }

        // errors: where the exceptions go; null on a pool thread, where they are traced.
        private void Deliver(Subscription s, object[] args, List<Exception> errors)
        {
            try
            {
                s.Handler.Invoke(s.Subscriber, args);
            }
            catch (Exception ex)
            {
                Exception error = ex is TargetInvocationException ? ex.InnerException : ex;
                if (errors == null)
                {
                    Trace.TraceError("Subscriber {0}.{1} of topic \"{2}\" failed: {3}", s.Handler.DeclaringType, s.Handler.Name, Name, error);
                }
                else
                {
                    errors.Add(error);
                }
            }
        }

        // Joins the publications and subscriptions of a built object to their topics.
        internal static void Wire(object item, WorkItem workItem, List<Action> undo)
        {
            Type type = item.GetType();
            foreach (EventInfo publisher in Builder.Events(type))
            {
                foreach (EventPublicationAttribute publication in publisher.GetCustomAttributes(typeof(EventPublicationAttribute), false))
                {
                    ParameterInfo[] parameters = publisher.EventHandlerType.GetMethod("Invoke").GetParameters();
                    if (parameters.Length != 2)
                    {
                        throw new EventBrokerException(type.FullName + "." + publisher.Name + " must be an event with (sender, args) to publish \"" + publication.Topic + "\".");
                    }
                    object sink = Activator.CreateInstance(typeof(Publication<>).MakeGenericType(parameters[1].ParameterType), workItem.EventTopics[publication.Topic], workItem, publication.Scope);
                    Delegate handler = Delegate.CreateDelegate(publisher.EventHandlerType, sink, "Fire");
                    EventInfo e = publisher;
                    e.GetAddMethod(true).Invoke(item, new object[] { handler });
                    undo.Add(() => e.GetRemoveMethod(true).Invoke(item, new object[] { handler }));
                }
            }
            foreach (MethodInfo method in Builder.Methods(type))
            {
                foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), false))
                {
                    if (method.GetParameters().Length != 2)
                    {
                        throw new EventBrokerException(type.FullName + "." + method.Name + " must take (sender, args) to subscribe to \"" + subscription.Topic + "\".");
                    }
                    EventTopic topic = workItem.EventTopics[subscription.Topic];
                    Subscription s = new Subscription { Subscriber = item, Handler = method, Thread = subscription.Thread, WorkItem = workItem };
                    lock (topic._subscriptions)
                    {
                        topic._subscriptions.Add(s);
                    }
                    undo.Add(() => { lock (topic._subscriptions) topic._subscriptions.Remove(s); });
                }
            }
        }
    }
}
