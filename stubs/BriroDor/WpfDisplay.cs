// Stand-in for the host platform's services: WpfDisplay (BriroDor).
namespace BriroDor
{
    public class WpfDisplay
    {
        public class BasicDisplayUtil
        {
            public class WpfSigTrackViewSwitchDepInfo
            {
                public WpfSigTrackViewSwitchDepInfo(global::Keysight.SA.Data.DataDictionary p0, object p1) { }
                public WpfSigTrackViewSwitchDepInfo() { }
            }
        }
    }
}
