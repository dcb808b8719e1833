// Stand-in for the host platform's measurement engines and signal processing: MeasurementMethod (BriroDor.MAC.AclrEnum).
namespace BriroDor.MAC.AclrEnum
{
    public enum MeasurementMethod
    {
    }
}
