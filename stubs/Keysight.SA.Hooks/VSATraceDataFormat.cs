// Stand-in for the host platform's services: VSATraceDataFormat (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum VSATraceDataFormat
    {
        Boolean16r,
        DataArray32r,
        Double64r,
        Short16r,
    }
}
