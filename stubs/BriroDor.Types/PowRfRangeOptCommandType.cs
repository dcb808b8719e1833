// Stand-in for the host platform's data model: PowRfRangeOptCommandType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PowRfRangeOptCommandType
    {
    }
}
