// Stand-in for the host platform's services: WpfDisplay (BriroDor).
namespace BriroDor
{
    public class WpfDisplay
    {
        public class BasicDisplayUtil
        {
            public class WpfSigTrackViewSwitchDepInfo
            {
            }
        }
    }
}
