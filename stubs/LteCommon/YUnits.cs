// Stand-in for the host platform's services: YUnits (LteCommon).
namespace LteCommon
{
    public enum YUnits
    {
    }
}
