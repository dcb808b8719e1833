// Stand-in for the host platform's instrument services: InstrumentServiceProvider
// (BriroDor.InstInterfaces), the registry of services by interface. The message service and the code
// timer (profiling marks) and the acquisition status are there from the start; others are registered by whoever provides them.
using System;
using System.Collections.Generic;

namespace BriroDor.InstInterfaces
{
    public class InstrumentServiceProvider
    {
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>
        {
            { typeof(IMessageService), new MessageService() },
            { typeof(CodeTimer.Timer), new CodeTimer.Timer() },
            { typeof(BriroDor.Instrument.Shared.IAcqStatusNotifier), new BriroDor.Instrument.Shared.AcqStatusNotifier() }
        };

        public static void AddService(Type type, object service) { lock (_services) _services[type] = service; }
        public static void AddService<T>(T service) { AddService(typeof(T), service); }

        public static object GetService(Type type)
        {
            lock (_services) return _services.TryGetValue(type, out var s) ? s : null;
        }

        public static T GetService<T>() { return GetService(typeof(T)) is T t ? t : default(T); }
        public static T SafeGetService<T>() { return GetService<T>(); }
    }
}
