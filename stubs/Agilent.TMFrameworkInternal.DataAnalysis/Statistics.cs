// Stand-in for the host platform's services: Statistics (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class Statistics
    {
        // The value of largest magnitude.
        public static global::Agilent.TMFrameworkInternal.Complex Max(global::Agilent.TMFrameworkInternal.Complex[] values)
        {
            var max = default(global::Agilent.TMFrameworkInternal.Complex);
            foreach (var v in values) if (v.GetMagnitude() > max.GetMagnitude()) max = v;
            return max;
        }
    }
}
