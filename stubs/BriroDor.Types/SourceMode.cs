// Stand-in for the host platform's data model: SourceMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum SourceMode
    {
        Off,
        External,
        Tracking,
        ExternalTracking,
        SweptCoupled,
    }
}
