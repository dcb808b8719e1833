// Stand-in for the host platform's VSA engine: IDisplayTraceInfo (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public interface IDisplayTraceInfo
    {
    }
}
