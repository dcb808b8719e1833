// Stand-in for the host platform's data model: AutoManParameter (Keysight.SA.Data).
using BriroDor.InstInterfaces;

namespace Keysight.SA.Data
{
    public class AutoManParameter : Parameter<AutoMan>, IAutoManParameter
    {
    }
}
