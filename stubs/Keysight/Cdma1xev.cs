// Stand-in for the host platform's services: Cdma1xev (Keysight).
namespace Keysight
{
    public class Cdma1xev
    {
        public enum Subtype
        {
            ONE,
        }
    }
}
