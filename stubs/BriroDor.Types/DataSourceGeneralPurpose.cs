// Stand-in for the host platform's data model: DataSourceGeneralPurpose (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataSourceGeneralPurpose
    {
        PlaybackMemory,
        PlaybackFile,
        Swept,
        Playback,
        FromFile,
        FileData,
        SoftRecord,
    }
}
