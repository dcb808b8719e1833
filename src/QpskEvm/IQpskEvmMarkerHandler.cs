/*
 * Contract that returns a marker position as a double, given an index and an isReal flag.
 */
namespace BriroDor.Measurements.QpskEvm
{
    public interface IQpskEvmMarkerHandler
    {
        double GetMarkerPosition(int index, bool isReal);
    }
}
