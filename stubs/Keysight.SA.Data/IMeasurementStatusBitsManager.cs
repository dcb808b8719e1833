// Stand-in for the host platform's data model: IMeasurementStatusBitsManager (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMeasurementStatusBitsManager
    {
    }
}
