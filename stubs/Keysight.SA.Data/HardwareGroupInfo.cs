// Stand-in for the host platform's data model: HardwareGroupInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class HardwareGroupInfo
    {
    }
}
