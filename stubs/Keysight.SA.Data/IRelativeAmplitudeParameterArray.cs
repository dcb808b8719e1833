// Stand-in for the host platform's data model: IRelativeAmplitudeParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IRelativeAmplitudeParameterArray : IDoubleParameterArray
    {
        new IRelativeAmplitudeParameter this[int index] { get; }
        new IRelativeAmplitudeParameter ElementType { get; set; }
    }
}
