// Stand-in for the host platform's measurement engines and signal processing: CustomOfdm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CustomOfdm : Keysight.SA.FrameworkCommon.MccMacIQMeasBase
    {
        public event System.Action<int> DoTraceUpdateOnChanged;
        public System.Collections.Generic.List<object> AcqConfigs { get; set; }
        public double ActualAquisitionTime { get; set; }
        public object[] BebopOutputList { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public System.Collections.Generic.List<object> DemodSettings { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
    }
}
