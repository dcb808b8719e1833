// Stand-in for the host platform's services: RtsaBucketProvider (BriroDor.GPSA.Deps).
namespace BriroDor.GPSA.Deps
{
    public class RtsaBucketProvider
    {
        public void DIAGLoad(string path) { }
        public void DIAGStore(string path) { }
    }
}
