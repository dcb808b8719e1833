// Stand-in for the host platform's data model: VsaFileCanDo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum VsaFileCanDo
    {
        Save,
        VsaFileCanRead,
        VsaFileCanReadMultiChan,
        VsaFileCanWrite,
        VsaFileCanWriteMultiChan,
        Write,
        kTrace,
        Recall,
    }
}
