// Stand-in for the host platform's services: what the host knows of a measurement it runs (the
// IMeasurementInfo it hands the measurement): its name, the views registered for it (those the measurement adds to its
// view adapter) and the active one (the first it adds).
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

    // A view the host shows for a measurement: its name, selectable.
    public class HostViewInfo : global::Keysight.SA.Data.IViewInfo
    {
        public bool IsUserGen { get; set; }
        public string Name { get; set; }
        public System.Func<global::Keysight.SA.Data.IViewInfo, bool> EnableFunc { get; set; }
        public bool IsSelectable { get; set; } = true;
    }
}
