// Stand-in for the host platform's data model: IBooleanParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IBooleanParameterArray
    {
    }
}
