// Stand-in for the host platform's data model: CarrierReferenceCollector (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CarrierReferenceCollector
    {
        public global::System.Collections.Generic.List<int?> CarrierIndices { get; set; }
    }
}
