// Stand-in for the host platform's program: its application container, which hands a measurement the
// application of a mode by name. Here it holds the modes' applications the session has created; a mode
// that has not been selected in the session is not loaded, and the container answers none for it.
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace Host
{
    class ApplicationContainer : IApplicationContainer
    {
        readonly IDictionary<string, ApplicationBase> _applications;
        readonly Func<ApplicationBase> _current;

        public ApplicationContainer(IDictionary<string, ApplicationBase> applications, Func<ApplicationBase> current)
        {
            _applications = applications;
            _current = current;
        }

        public object GetApplication(string name) => _applications.TryGetValue(name, out var application) ? application : null;
        public bool IsPreloaded(string name) => _applications.ContainsKey(name);
        public void LoadApplication(string name) { }
        public IApplication CurrentApplication { get => _current(); set { } }
        public Keysight.SA.Data.IApplicationInfo CurrentApplicationInfo { get; set; }
    }
}
