// Stand-in for the host platform's VSA engine: PointDrawType (AgtVsaCalcLib).
namespace AgtVsaCalcLib
{
    public enum PointDrawType
    {
        DrawAsLine,
    }
}
