// Stand-in for the host platform's data model: the application info the host keeps for each
// application it creates (IApplicationInfo): the application's own name, which is also the name its
// remote commands go under, the class that implements it, and the measurements registered with it.
using System.Collections.Generic;

namespace Keysight.SA.Data
{
    public class ApplicationInfo : IApplicationInfo
    {
        private readonly global::BriroDor.Application.ApplicationBase _application;
        public ApplicationInfo(global::BriroDor.Application.ApplicationBase application) { _application = application; }
        public string Name => _application.Name;
        public string ScpiName => _application.Name;
        public string ApplicationImplementor => _application.GetType().FullName;
        public List<global::BriroDor.InstInterfaces.IMeasurementInfo> MeasurementInfos { get; } = new List<global::BriroDor.InstInterfaces.IMeasurementInfo>();
    }
}
