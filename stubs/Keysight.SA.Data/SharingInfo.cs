// Stand-in for the host platform's data model: SharingInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SharingInfo
    {
    }
}
