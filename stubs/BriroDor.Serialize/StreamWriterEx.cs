// Stand-in for the host platform's data model: StreamWriterEx (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class StreamWriterEx
    {
    }
}
