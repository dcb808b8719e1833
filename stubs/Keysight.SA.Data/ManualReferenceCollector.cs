// Stand-in for the host platform's data model: ManualReferenceCollector (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ManualReferenceCollector
    {
        public double ManualPowerInDBm { get; set; }
        public double ManualPsdInDBmPerHz { get; set; }
    }
}
