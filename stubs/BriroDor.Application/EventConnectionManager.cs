// Stand-in for the host platform's services: EventConnectionManager (BriroDor.Application).
// Keeps a measurement's event subscriptions (a source, its event, a handler) and connects or disconnects them
// all at once; a subscription added while connected is connected at once.
using System;
using System.Collections.Generic;

namespace BriroDor.Application
{
    /// <summary>
    /// Events are found by name on the source's type, then its interfaces, and an unknown name
    /// throws ArgumentException; a handler of another delegate type is rebuilt from its target and
    /// method. Remove drops only the first match, and the second constructor argument is ignored.
    /// </summary>
    public class EventConnectionManager
    {
        readonly List<(object Source, string Event, Delegate Handler)> _subscriptions = new List<(object, string, Delegate)>();
        bool _connected;

        public EventConnectionManager() : this(false, false) { }
        public EventConnectionManager(bool connectNow, bool unused) { _connected = connectNow; }

        public void Add(object source, EventHandler handler) => Add(source, handler, "ValueChanged");
        public void AddToDataTouched(object source, EventHandler handler) => Add(source, handler, "DataTouched");
        public void Add(object source, EventHandler handler, string eventName) => Add(source, (Delegate)handler, eventName);
        public void Remove(object source, EventHandler handler, string eventName) => Remove(source, (Delegate)handler, eventName);
        public void Add(object source, Delegate handler, string eventName)
        {
            if (source == null || handler == null) return;
            _subscriptions.Add((source, eventName, handler));
            if (_connected) Connect(source, eventName, handler, true);
        }
        public void Remove(object source, Delegate handler, string eventName)
        {
            int i = _subscriptions.FindIndex(s => ReferenceEquals(s.Source, source) && s.Event == eventName && Equals(s.Handler, handler));
            if (i < 0) return;
            if (_connected) Connect(source, eventName, handler, false);
            _subscriptions.RemoveAt(i);
        }
        public void ConnectEvents()
        {
            if (_connected) return;
            _connected = true;
            foreach (var s in _subscriptions) Connect(s.Source, s.Event, s.Handler, true);
        }
        public void DisconnectEvents()
        {
            if (!_connected) return;
            _connected = false;
            foreach (var s in _subscriptions) Connect(s.Source, s.Event, s.Handler, false);
        }

        static void Connect(object source, string eventName, Delegate handler, bool add)
        {
            var ev = source.GetType().GetEvent(eventName);
            if (ev == null) foreach (var i in source.GetType().GetInterfaces()) { ev = i.GetEvent(eventName); if (ev != null) break; }
            if (ev == null) throw new ArgumentException("no event " + eventName + " on " + source.GetType().Name);
            var h = ev.EventHandlerType.IsInstanceOfType(handler) ? handler : Delegate.CreateDelegate(ev.EventHandlerType, handler.Target, handler.Method);
            if (add) ev.AddEventHandler(source, h); else ev.RemoveEventHandler(source, h);
        }
    }
}
