// Stand-in for the host platform's services: Constants (BriroDor.Platform.Database).
namespace BriroDor.Platform.Database
{
    public class Constants
    {
        public enum ChannelPowerMode
        {
        }
    }
}
