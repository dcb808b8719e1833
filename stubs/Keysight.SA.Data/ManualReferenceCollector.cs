// Stand-in for the host platform's data model: ManualReferenceCollector (Keysight.SA.Data), the
// reference power and density entered by the user.
namespace Keysight.SA.Data
{
    public class ManualReferenceCollector : IReferenceCollector
    {
        public double ManualPowerInDBm { get; set; }
        public double ManualPsdInDBmPerHz { get; set; }
        public global::System.Collections.Generic.IList<int?> IntegratedCarrierIndices { get; set; }
        public double PowerInDBm { get { return ManualPowerInDBm; } set { ManualPowerInDBm = value; } }
        public double PsdInDBmPerHz { get { return ManualPsdInDBmPerHz; } set { ManualPsdInDBmPerHz = value; } }
    }
}
