// Stand-in for the host platform's data model: ListIqInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListIqInfo
    {
        public double EAtten { get; set; }
        public double Frequency { get; set; }
        public double GateRecovery { get; set; }
        public global::BriroDor.MAC.ListInfo.ListInfoGateSource GateSource { get; set; }
        public double Time { get; set; }
    }
}
