// Stand-in for the host platform's services: BluetoothPacketType (BriroDor.Names).
namespace BriroDor.Names
{
    public class BluetoothPacketType
    {
    }
}
