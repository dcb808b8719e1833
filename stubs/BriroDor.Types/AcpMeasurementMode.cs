// Stand-in for the host platform's data model: AcpMeasurementMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AcpMeasurementMode
    {
        Legacy,
        Fast,
    }
}
