// Stand-in for the host platform's data model: IAmplitudeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAmplitudeParameter : IDoubleParameter
    {
    }
}
