// Stand-in for the host platform's data model: FastCaptureDataFormatType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FastCaptureDataFormatType
    {
    }
}
