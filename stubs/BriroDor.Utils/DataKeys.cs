// Stand-in for the host platform's services: DataKeys (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DataKeys
    {
        public static string SampleRate { get; set; }
    }
}
