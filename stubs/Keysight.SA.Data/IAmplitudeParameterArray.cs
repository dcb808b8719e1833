// Stand-in for the host platform's data model: IAmplitudeParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAmplitudeParameterArray : IDoubleParameterArray
    {
        new IAmplitudeParameter this[int index] { get; }
        new IAmplitudeParameter ElementType { get; set; }
    }
}
