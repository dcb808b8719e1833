// Stand-in for the host platform's data model: IApplicationInfo (Keysight.SA.Data), what the
// platform knows of an application: its names, the class that implements it, its measurements.
using System.Collections.Generic;

namespace Keysight.SA.Data
{
    public interface IApplicationInfo
    {
        string Name { get; }
        string ScpiName { get; }
        string ApplicationImplementor { get; }
        List<global::BriroDor.InstInterfaces.IMeasurementInfo> MeasurementInfos { get; }
    }
}
