// Stand-in for the host platform's data model: HarmonicsResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class HarmonicsResults
    {
        public HarmonicsResults(global::BriroDor.InstInterfaces.IDataDictionary p0) { }
        public void Executing() { }
        public void MacCompleted(global::BriroDor.MAC.Harmonics p0) { }
        public void Setup() { }
        public void TraceUpdate(global::BriroDor.MAC.Harmonics p0) { }
        public double ThdDbc { get; set; }
        public double ThdPercent { get; set; }
        public object Tone { get; set; }
        public object m_trace { get; set; }
    }
}
