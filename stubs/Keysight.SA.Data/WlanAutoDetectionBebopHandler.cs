// Stand-in for the host platform's data model: WlanAutoDetectionBebopHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public delegate void WlanAutoDetectionBebopHandler();
}
