// Stand-in for the host platform's data model: IReferenceCollector (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IReferenceCollector
    {
        object IntegratedCarrierIndices { get; set; }
        double PowerInDBm { get; set; }
        double PsdInDBmPerHz { get; set; }
    }
}
