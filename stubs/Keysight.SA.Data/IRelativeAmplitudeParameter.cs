// Stand-in for the host platform's data model: IRelativeAmplitudeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IRelativeAmplitudeParameter : IQuantityParameter
    {
    }
}
