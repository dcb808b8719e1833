// Stand-in for the host platform's VSA engine: MeasurementDataStatus (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum MeasurementDataStatus
    {
        None,
    }
}
