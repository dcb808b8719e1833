// Stand-in for the host platform's services: TelnetWrapper (De.Mud.Telnet).
namespace De.Mud.Telnet
{
    public class TelnetWrapper
    {
    }
}
