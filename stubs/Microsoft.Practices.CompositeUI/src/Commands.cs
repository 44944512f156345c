// Stand-in for Microsoft.Practices.CompositeUI.Commands (CAB), written from the project's callers: a Command is
// created on demand by WorkItem.Commands[name]; AddInvoker(obj, "Click") makes that event of obj run the command;
// running it calls every [CommandHandler(name)] method of the objects built in that WorkItem.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Commands
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }

    public class Command
    {
        private static readonly MethodInfo InvokedMethod = typeof(Command).GetMethod("OnInvoked", BindingFlags.Instance | BindingFlags.NonPublic);

        internal event EventHandler ExecuteAction;

        public void AddInvoker(object invoker, string eventName)
        {
            EventInfo invokerEvent = invoker.GetType().GetEvent(eventName);
            if (invokerEvent == null)
            {
                throw new ArgumentException(invoker.GetType().FullName + " has no event " + eventName + ".", "eventName");
            }
            invokerEvent.AddEventHandler(invoker, Delegate.CreateDelegate(invokerEvent.EventHandlerType, this, InvokedMethod));
        }

        private void OnInvoked(object sender, EventArgs e)
        {
            EventHandler handlers = ExecuteAction;
            if (handlers != null)
            {
                handlers(sender, e);
            }
        }

        // Hooks the [CommandHandler] methods of a built object to the commands of its WorkItem.
        internal static void Wire(object item, WorkItem workItem, List<Action> undo)
        {
            foreach (MethodInfo method in ObjectBuilder.Builder.Methods(item.GetType()))
            {
                foreach (CommandHandlerAttribute handler in method.GetCustomAttributes(typeof(CommandHandlerAttribute), false))
                {
                    Command command = workItem.Commands[handler.CommandName];
                    EventHandler action = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), item, method);
                    command.ExecuteAction += action;
                    undo.Add(() => command.ExecuteAction -= action);
                }
            }
        }
    }
}
