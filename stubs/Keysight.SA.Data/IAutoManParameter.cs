// Stand-in for the host platform's data model: IAutoManParameter (Keysight.SA.Data).
using BriroDor.InstInterfaces;

namespace Keysight.SA.Data
{
    public interface IAutoManParameter : IParameter<AutoMan>
    {
    }
}
