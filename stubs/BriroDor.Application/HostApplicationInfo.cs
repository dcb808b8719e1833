// Stand-in for the host platform's services: what the host knows of an application it runs (the
// IApplicationInfo it hands the application): its name, also its SCPI name, the class that implements it and
// the measurements it registers.
using System.Collections.Generic;

namespace BriroDor.Application
{
    public class HostApplicationInfo : global::Keysight.SA.Data.IApplicationInfo
    {
        private readonly ApplicationBase _application;
        public HostApplicationInfo(ApplicationBase application) { _application = application; }

        public string Name => _application.Name;
        public string ScpiName => _application.Name;
        public string ApplicationImplementor => _application.GetType().FullName;
        public List<global::BriroDor.InstInterfaces.IMeasurementInfo> MeasurementInfos { get; } = new List<global::BriroDor.InstInterfaces.IMeasurementInfo>();
    }
}
