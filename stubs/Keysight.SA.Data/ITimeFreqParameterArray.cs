// Stand-in for the host platform's data model: ITimeFreqParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ITimeFreqParameterArray
    {
    }
}
