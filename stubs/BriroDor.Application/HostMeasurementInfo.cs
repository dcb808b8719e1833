// Stand-in for the host platform's services: what the host knows of a measurement it runs (the
// IMeasurementInfo it hands the measurement): its name and the views registered for it, none in this host,
// and the active one.
using System.Collections.Generic;

namespace BriroDor.Application
{
    public class HostMeasurementInfo : global::BriroDor.InstInterfaces.IMeasurementInfo
    {
        public HostMeasurementInfo(string name) { Name = name; }

        public string Name { get; }
        public global::Keysight.SA.Data.IViewInfo ActiveViewInfo { get; set; }
        public IList<global::Keysight.SA.Data.IViewInfo> ViewInfos { get; set; } = new List<global::Keysight.SA.Data.IViewInfo>();
    }
}
