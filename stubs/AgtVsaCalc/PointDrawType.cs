// Stand-in for the host platform's VSA engine: PointDrawType (AgtVsaCalc).
namespace AgtVsaCalc
{
    public enum PointDrawType
    {
    }
}
