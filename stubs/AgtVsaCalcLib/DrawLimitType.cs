// Stand-in for the host platform's VSA engine: DrawLimitType (AgtVsaCalcLib).
namespace AgtVsaCalcLib
{
    public enum DrawLimitType
    {
    }
}
