// Stand-in for the host platform's services: ConvertUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ConvertUtil
    {
        // Rounds to the nearest int; out-of-range values and NaN are clamped (NaN gives 0).
        public static int SafeConvertToInt32(double value)
        {
            if (double.IsNaN(value)) return 0;
            if (value >= int.MaxValue) return int.MaxValue;
            if (value <= int.MinValue) return int.MinValue;
            return (int)System.Math.Round(value);
        }
    }
}
