// Stand-in for the host platform's data model: RealAcqSetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RealAcqSetting
    {
        public double ActualIFBW { get; set; }
        public double ActualSamplingFrequency { get; set; }
    }
}
