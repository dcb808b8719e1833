// Stand-in for the host platform's services: Statistics (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class Statistics
    {
        public static object Max(global::Agilent.TMFrameworkInternal.Complex[] a0) => default;
    }
}
