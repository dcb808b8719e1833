// Stand-in for the host platform's data model: IReferenceCollector (Keysight.SA.Data), where an ACP
// engine's reference power comes from: the carriers it integrates and the power and density found.
namespace Keysight.SA.Data
{
    public interface IReferenceCollector
    {
        global::System.Collections.Generic.IList<int?> IntegratedCarrierIndices { get; set; }
        double PowerInDBm { get; set; }
        double PsdInDBmPerHz { get; set; }
    }
}
