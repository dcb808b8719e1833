// Stand-in for the host platform's data model: FileType (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public enum FileType
    {
        Binary,
        CommonStateFile,
        STaWave,
        Default,
        Xml2005,
        BinaryFile,
    }
}
