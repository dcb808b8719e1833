// Stand-in for the host platform's data model: TimeFreqParameter (Keysight.SA.Data).
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class TimeFreqParameter : DoubleParameter, ITimeFreqParameter
    {
        public TimeFrequencyUnit InternalUnit { get; set; }
        public Accuracy TimeAccuracy { get; set; }
        public Accuracy FrequencyAccuracy { get; set; }
        public Precision FrequencyPrecision { get; set; }
    }
}
