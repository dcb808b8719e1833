// Stand-in for the host platform's services: FileHeader (Keysight.SA), the kinds of data file headers.
namespace Keysight.SA
{
    public class FileHeader
    {
        public enum FileType
        {
            Limit,
        }
    }
}
