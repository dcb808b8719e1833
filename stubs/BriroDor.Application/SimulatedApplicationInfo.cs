// Stand-in for the host platform's services: the description the host keeps of each application it
// creates (IApplicationInfo): its names follow the application's own, the implementor is its class,
// and it lists no measurement infos until the host registers some.
using System.Collections.Generic;

namespace BriroDor.Application
{
    public class SimulatedApplicationInfo : global::Keysight.SA.Data.IApplicationInfo
    {
        readonly ApplicationBase _application;
        public SimulatedApplicationInfo(ApplicationBase application) { _application = application; }

        public string Name => _application.Name;
        public string ScpiName => _application.Name;
        public string ApplicationImplementor => _application.GetType().FullName;
        public List<global::BriroDor.InstInterfaces.IMeasurementInfo> MeasurementInfos { get; } = new List<global::BriroDor.InstInterfaces.IMeasurementInfo>();
    }
}
