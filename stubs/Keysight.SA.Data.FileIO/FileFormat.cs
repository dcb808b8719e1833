// Stand-in for the host platform's data model: FileFormat (Keysight.SA.Data.FileIO).
namespace Keysight.SA.Data.FileIO
{
    public class FileFormat
    {
    }
}
