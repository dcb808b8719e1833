// Stand-in for the host platform's services: Technologies (Keysight.SA.Controls).
namespace Keysight.SA.Controls
{
    public class Technologies
    {
    }
}
