// Stand-in for the host platform's data model: AudioAcquisition (BriroDor.Data).
namespace BriroDor.Data
{
    public enum AudioAcquisition
    {
        DataSourceLocationType,
        DataFormat,
    }
}
