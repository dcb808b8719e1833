// Stand-in for the host platform's services: UiDataProviderBase (Xsa.Presentation), the base of the
// providers of screen data: it subscribes to its sources while handlers are attached and tells
// them, on the dispatcher they gave, when its data changes.
using System;
using System.Collections.Generic;

namespace Xsa.Presentation
{
    public class UiDataProviderBase<T> : global::BriroDor.InstInterfaces.IUiDataProvider<T>
    {
        private readonly List<EventHandler> _handlers = new List<EventHandler>();

        public T Data { get; protected set; }
        public object Dispatcher { get; set; }
        protected bool IsAttached { get { return _handlers.Count > 0; } }

        public void Attach(EventHandler handler, object dispatcher)
        {
            if (handler == null) return;
            bool first = !IsAttached;
            _handlers.Add(handler);
            if (first) { Dispatcher = dispatcher; Subscribe(); }
        }

        public void Detach(EventHandler handler)
        {
            if (!_handlers.Remove(handler) || IsAttached) return;
            Unsubscribe();
        }

        protected virtual void Subscribe() { }
        protected virtual void Unsubscribe() { }

        public void NotifyDataChanged()
        {
            ConditionalInvoke(() => { foreach (var h in _handlers.ToArray()) h(this, EventArgs.Empty); });
        }

        // Runs the action on the dispatcher's thread when one was given and the caller is elsewhere.
        protected void ConditionalInvoke(Action action)
        {
            if (Dispatcher is System.Windows.Threading.Dispatcher d && !d.CheckAccess()) d.Invoke(action);
            else action();
        }
    }
}
