// Stand-in for the host platform's VSA engine: ScpiStatusCode (BriroDor.Vsa.Measurement).
namespace BriroDor.Vsa.Measurement
{
    public class ScpiStatusCode
    {
        public static object ArgError_MixingWithKeyAndIndex { get; set; }
        public const string DataError = "DataError";
        public const string FileError_EmptyFileCannotRecall = "FileError_EmptyFileCannotRecall";
        public const string FileError_FileFormatUnrecognize = "FileError_FileFormatUnrecognize";
    }
}
