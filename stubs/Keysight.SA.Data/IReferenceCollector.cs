// Stand-in for the host platform's data model: IReferenceCollector (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IReferenceCollector
    {
        global::System.Collections.Generic.IList<int> IntegratedCarrierIndices { get; set; }
        double PowerInDBm { get; set; }
        double PsdInDBmPerHz { get; set; }
    }
}
