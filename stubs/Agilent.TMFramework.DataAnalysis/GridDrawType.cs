// Stand-in for the host platform's services: GridDrawType (Agilent.TMFramework.DataAnalysis).
namespace Agilent.TMFramework.DataAnalysis
{
    public enum GridDrawType
    {
    }
}
