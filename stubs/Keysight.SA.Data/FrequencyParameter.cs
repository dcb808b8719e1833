// Stand-in for the host platform's data model: FrequencyParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FrequencyParameter : DoubleParameter, IFrequencyParameter
    {
    }
}
