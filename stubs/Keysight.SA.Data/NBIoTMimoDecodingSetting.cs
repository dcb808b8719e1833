// Stand-in for the host platform's data model: NBIoTMimoDecodingSetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NBIoTMimoDecodingSetting
    {
    }
}
