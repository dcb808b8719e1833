// Stand-in for the host platform's data model: ITimeFreqParameter (Keysight.SA.Data), a value that
// is a time or a frequency.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public interface ITimeFreqParameter : IDoubleParameter
    {
        TimeFrequencyUnit InternalUnit { get; set; }
        event System.EventHandler FormattedValueChanged;
        Accuracy TimeAccuracy { get; set; }
        Accuracy FrequencyAccuracy { get; set; }
        Precision FrequencyPrecision { get; set; }
    }
}
