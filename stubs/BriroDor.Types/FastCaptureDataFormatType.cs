// Stand-in for the host platform's data model: FastCaptureDataFormatType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FastCaptureDataFormatType
    {
        kDataFormatAuto,
        kDataFormatFloat32,
        kDataFormatInt16,
        kDataFormatScaledInt16,
        Float32BitSplitInt16Int16,
        CaptureIFFastBinary,
        Auto,
        Long,
        Short,
    }
}
