// Stand-in for the host platform's services: AclrEnumMeasurementMethod (Keysight.SA.FrameworkCommon).
namespace Keysight.SA.FrameworkCommon
{
    public enum AclrEnumMeasurementMethod
    {
        IBW,
        Integration,
    }
}
