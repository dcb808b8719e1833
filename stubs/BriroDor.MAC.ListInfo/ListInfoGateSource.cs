// Stand-in for the host platform's measurement engines and signal processing: ListInfoGateSource (BriroDor.MAC.ListInfo).
namespace BriroDor.MAC.ListInfo
{
    public enum ListInfoGateSource
    {
        None,
        Video,
        RFBurst,
        Period,
        ExtRear,
        ExtFront,
        Unknown,
        RfBurst,
        Periodic,
        External_REAR,
        External_FRNT,
        Ext2,
        Ext1,
        RFIQBurst,
    }
}
