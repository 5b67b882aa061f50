// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI.EventBroker): topic-based event broker.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>
    /// This stub has only Global, and the attribute does not store the scope it is given, so a
    /// publication reaches subscribers of its topic anywhere in the registry; CAB also has WorkItem
    /// and Descendants scopes, which narrow delivery.
    /// </summary>
    public enum PublicationScope { Global }

    /// <summary>
    /// This stub has no Background option, which CAB offers for running a subscriber on a worker
    /// thread.
    /// </summary>
    public enum ThreadOption { Publisher, UserInterface }

    /// <summary>Publishes the marked event (EventHandler&lt;T&gt;) on a topic.</summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public sealed class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic) : this(topic, PublicationScope.Global) { }
        public EventPublicationAttribute(string topic, PublicationScope scope) { Topic = topic; }
        internal string Topic { get; private set; }
    }

    /// <summary>Subscribes the marked method (object sender, TEventArgs e) to a topic.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic) { Topic = topic; }
        internal string Topic { get; private set; }
        public ThreadOption Thread { get; set; }
    }

    /// <summary>Runs calls on the UI thread through a control made on the thread that runs the shell.</summary>
    internal static class UIThread
    {
        internal static Control Marshaller;

        public static void Run(Action action)
        {
            Control c = Marshaller;
            bool ran = false;
            if (c != null && c.IsHandleCreated && !c.IsDisposed && c.InvokeRequired)
            {
                try { c.Invoke((MethodInvoker)delegate { ran = true; action(); }); return; }
                catch (ObjectDisposedException) when (!ran) { }
                catch (InvalidOperationException) when (!ran) { }
            }
            action();
        }
    }

    /// <summary>The publications and subscriptions of one root work item's tree.</summary>
    internal class EventBrokerRegistry
    {
        private readonly object sync = new object();
        private readonly List<Publication> publications = new List<Publication>();
        private readonly List<Subscription> subscriptions = new List<Subscription>();
        private readonly List<object> registered = new List<object>();
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly MethodInfo FireMethod = typeof(Publication).GetMethod("Fire");

        internal class Publication
        {
            public EventBrokerRegistry Registry; public object Publisher; public EventInfo Event; public Delegate Handler;
            public string Topic; public WorkItem WorkItem;

            public void Fire(object sender, EventArgs e) { Registry.Fire(this, sender, e); }
        }

        internal class Subscription
        {
            public object Subscriber; public MethodInfo Method; public string Topic; public ThreadOption Thread; public WorkItem WorkItem;
        }

        /// <summary>Wires obj's [EventPublication] events and [EventSubscription] methods; obj belongs to workItem.</summary>
        public void Register(object obj, WorkItem workItem)
        {
            lock (sync)
            {
                foreach (object r in registered) if (ReferenceEquals(r, obj)) return;
                registered.Add(obj);
            }
            Type type = obj.GetType();
            foreach (EventInfo ev in type.GetEvents(Members))
            {
                foreach (EventPublicationAttribute a in ev.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                {
                    Publication p = new Publication { Registry = this, Publisher = obj, Event = ev, Topic = a.Topic, WorkItem = workItem };
                    try { p.Handler = Delegate.CreateDelegate(ev.EventHandlerType, p, FireMethod); }
                    catch (ArgumentException) { throw new ArgumentException("Event " + type.Name + "." + ev.Name + " must be an EventHandler<T> to be published."); }
                    ev.GetAddMethod(true).Invoke(obj, new object[] { p.Handler });
                    lock (sync) publications.Add(p);
                }
            }
            foreach (MethodInfo m in type.GetMethods(Members))
            {
                foreach (EventSubscriptionAttribute a in m.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                {
                    if (m.GetParameters().Length != 2) throw new ArgumentException("Subscriber " + type.Name + "." + m.Name + " must take (object sender, EventArgs e).");
                    lock (sync) subscriptions.Add(new Subscription { Subscriber = obj, Method = m, Topic = a.Topic, Thread = a.Thread, WorkItem = workItem });
                }
            }
        }

        /// <summary>Unhooks obj's publications and drops its subscriptions.</summary>
        public void Unregister(object obj)
        {
            RemoveWhere(delegate (object o, WorkItem w) { return ReferenceEquals(o, obj); });
        }

        /// <summary>Unhooks every object that belongs to workItem.</summary>
        public void UnregisterWorkItem(WorkItem workItem)
        {
            RemoveWhere(delegate (object o, WorkItem w) { return w == workItem; });
        }

        private void RemoveWhere(Func<object, WorkItem, bool> match)
        {
            List<Publication> gone = new List<Publication>();
            lock (sync)
            {
                foreach (Publication p in publications) if (match(p.Publisher, p.WorkItem)) gone.Add(p);
                foreach (Publication p in gone) publications.Remove(p);
                subscriptions.RemoveAll(delegate (Subscription s) { return match(s.Subscriber, s.WorkItem); });
                List<object> keep = new List<object>();
                foreach (Publication p in publications) keep.Add(p.Publisher);
                foreach (Subscription s in subscriptions) keep.Add(s.Subscriber);
                registered.RemoveAll(delegate (object o) { return !keep.Contains(o); });
            }
            foreach (Publication p in gone) p.Event.GetRemoveMethod(true).Invoke(p.Publisher, new object[] { p.Handler });
        }

        /// <summary>Takes over the registrations of a work item that has just joined this tree.</summary>
        public void Absorb(EventBrokerRegistry other)
        {
            if (other == this) return;
            lock (other.sync) lock (sync)
            {
                foreach (Publication p in other.publications) { p.Registry = this; publications.Add(p); }
                subscriptions.AddRange(other.subscriptions);
                registered.AddRange(other.registered);
            }
        }

        private void Fire(Publication pub, object sender, EventArgs e)
        {
            List<Subscription> targets = new List<Subscription>();
            lock (sync)
            {
                foreach (Subscription s in subscriptions)
                {
                    if (s.Topic == pub.Topic) targets.Add(s);
                }
            }
            List<Exception> errors = new List<Exception>();
            foreach (Subscription s in targets)
            {
                Type argType = s.Method.GetParameters()[1].ParameterType;
                if (e != null && !argType.IsInstanceOfType(e)) continue;
                Subscription sub = s;
                Action call = delegate
                {
                    try { sub.Method.Invoke(sub.Subscriber, new object[] { sender, e }); }
                    catch (TargetInvocationException ex) { errors.Add(ex.InnerException); }
                };
                if (s.Thread == ThreadOption.UserInterface) UIThread.Run(call);
                else call();
            }
            // This stub rethrows only the first subscriber exception and drops the rest; CAB
            // raises an EventTopicException that carries all of them.
            if (errors.Count > 0) ExceptionDispatchInfo.Capture(errors[0]).Throw();
        }
    }
}
