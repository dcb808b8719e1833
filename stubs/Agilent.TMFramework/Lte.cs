// Stand-in for the host platform's services: Lte (Agilent.TMFramework).
namespace Agilent.TMFramework
{
    public class Lte
    {
        public enum ChannelConditions
        {
            Extreme,
            Normal,
        }
    }
}
