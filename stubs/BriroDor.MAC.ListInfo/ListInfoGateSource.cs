// Stand-in for the host platform's measurement engines and signal processing: ListInfoGateSource (BriroDor.MAC.ListInfo).
namespace BriroDor.MAC.ListInfo
{
    public enum ListInfoGateSource
    {
        None,
        ExtFront,
        ExtRear,
        Period,
        RFBurst,
        Video,
        Periodic,
        RFIQBurst,
        Ext1,
        Ext2,
        Unknown,
        External_FRNT,
        External_REAR,
        RfBurst,
    }
}
