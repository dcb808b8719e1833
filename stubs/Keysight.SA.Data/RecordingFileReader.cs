// Stand-in for the host platform's data model: RecordingFileReader (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RecordingFileReader
    {
    }
}
