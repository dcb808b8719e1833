// Stand-in for the host platform's services: DrawLimitType (Agilent.TMFramework.DataAnalysis).
namespace Agilent.TMFramework.DataAnalysis
{
    public enum DrawLimitType
    {
        FullWindow,
    }
}
