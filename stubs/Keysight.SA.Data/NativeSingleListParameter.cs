// Stand-in for the host platform's data model: NativeSingleListParameter (Keysight.SA.Data), a
// parameter whose value is a list of single-precision numbers.
namespace Keysight.SA.Data
{
    public class NativeSingleListParameter : Parameter<NativeSingleListValue>
    {
    }
}
