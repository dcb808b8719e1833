// Stand-in for the host platform's services: DanData (BriroDor.Application).
namespace BriroDor.Application
{
    public class DanData
    {
        public static int Dists { get; set; }
        public static int Traces { get; set; }
    }
}
