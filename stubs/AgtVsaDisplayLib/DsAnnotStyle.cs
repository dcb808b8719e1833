// Stand-in for the host platform's VSA engine: DsAnnotStyle (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public enum DsAnnotStyle
    {
        LowerLeft,
        Depend,
    }
}
