// Stand-in for the host platform's data model: ListPowerEntry (Keysight.SA.Data.CdfExtensions).
namespace Keysight.SA.Data.CdfExtensions
{
    public class ListPowerEntry
    {
        public double AnalyzerFrequency { get; set; }
        public double ElectronicAttenuation { get; set; }
        public object FilterType { get; set; }
        public double MeasurementTime { get; set; }
        public double Rbw { get; set; }
        public double ReferenceAttenuation { get; set; }
        public double Vbw { get; set; }
    }
}
