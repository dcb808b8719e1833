// Stand-in for the host platform's measurement engines and signal processing: AclrMeasurementType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum AclrMeasurementType
    {
        Cumulative,
    }
}
