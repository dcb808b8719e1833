// Stand-in for the host platform's data model: NativeSingleListParameter (Keysight.SA.Data), a
// parameter whose value is a list of single-precision numbers; a new one holds an empty list.
namespace Keysight.SA.Data
{
    public class NativeSingleListParameter : Parameter<NativeSingleListValue>
    {
        public NativeSingleListParameter() { Value = new NativeSingleListValue(new float[0]); }
    }
}
