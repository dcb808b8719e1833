// Stand-in for the host platform's data model: ICommonMarkerDataHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ICommonMarkerDataHandler
    {
    }
}
