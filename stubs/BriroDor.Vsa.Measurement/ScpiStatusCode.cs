// Stand-in for the host platform's VSA engine: ScpiStatusCode (BriroDor.Vsa.Measurement).
namespace BriroDor.Vsa.Measurement
{
    public enum ScpiStatusCode
    {
        ArgError_MixingWithKeyAndIndex,
        DataError,
        FileError_EmptyFileCannotRecall,
        FileError_FileFormatUnrecognize,
    }
}
