// Stand-in for the host platform's services: DataKeys (BriroDor.Utils), the keys of common settings.
namespace BriroDor.Utils
{
    public class DataKeys
    {
        public const string SampleRate = "SampleRate";
    }
}
