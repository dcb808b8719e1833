// Stand-in for the host platform's data model: CarrierReferenceCollector (Keysight.SA.Data), the
// reference integrated over the given carriers.
namespace Keysight.SA.Data
{
    public class CarrierReferenceCollector : IReferenceCollector
    {
        public global::System.Collections.Generic.List<int?> CarrierIndices { get; set; }
        public global::System.Collections.Generic.IList<int?> IntegratedCarrierIndices { get { return CarrierIndices; } set { CarrierIndices = value == null ? null : new global::System.Collections.Generic.List<int?>(value); } }
        public double PowerInDBm { get; set; } = double.NaN;
        public double PsdInDBmPerHz { get; set; } = double.NaN;
    }
}
