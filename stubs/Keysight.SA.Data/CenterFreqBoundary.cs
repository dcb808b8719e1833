// Stand-in for the host platform's data model: CenterFreqBoundary (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CenterFreqBoundary
    {
        public static void SafeSetFreqMinMaxValue(global::Keysight.SA.Data.IFrequencyParameter frequencyParameter, double minValue, double maxValue) { }
    }
}
