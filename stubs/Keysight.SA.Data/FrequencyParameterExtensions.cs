// Stand-in for the host platform's data model: FrequencyParameterExtensions (Keysight.SA.Data), what a
// frequency setting gives per signal input: a frequency set gives its item for that input, a plain
// frequency setting gives itself.
namespace Keysight.SA.Data
{
    public static class FrequencyParameterExtensions
    {
        public static IFrequencyParameter GetFreqParm(this IFrequencyParameter p, object key)
        {
            return p is FrequencySetParameter set ? set.GetFreqParm(key) : p;
        }
        public static double GetRFValue(this IFrequencyParameter p)
        {
            return p is FrequencySetParameter set ? set.GetFreqParm(global::BriroDor.Types.SignalInput.RFInput).Value : p.Value;
        }
    }
}
