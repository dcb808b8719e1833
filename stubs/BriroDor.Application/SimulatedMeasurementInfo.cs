// Stand-in for the host platform's services: the description the host keeps of each measurement it
// creates (IMeasurementInfo): its name and its views, none until the host registers some, with no
// view active.
using System.Collections.Generic;

namespace BriroDor.Application
{
    public class SimulatedMeasurementInfo : global::BriroDor.InstInterfaces.IMeasurementInfo
    {
        public SimulatedMeasurementInfo(string name) { Name = name; }

        public string Name { get; }
        public global::Keysight.SA.Data.IViewInfo ActiveViewInfo { get; set; }
        public IList<global::Keysight.SA.Data.IViewInfo> ViewInfos { get; set; } = new List<global::Keysight.SA.Data.IViewInfo>();
    }
}
