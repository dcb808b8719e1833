// Stand-in for the host platform's measurement engines and signal processing: FileNameFilter (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FileNameFilter
    {
        public static string[] Split(char[] separator) { return default; }
    }
}
