// Stand-in for the host platform's VSA engine: GridDrawType (AgtVsaCalc).
namespace AgtVsaCalc
{
    public enum GridDrawType
    {
        Line,
    }
}
