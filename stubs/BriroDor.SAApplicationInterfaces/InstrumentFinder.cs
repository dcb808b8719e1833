// Stand-in for the host platform's services: InstrumentFinder (BriroDor.SAApplicationInterfaces).
namespace BriroDor.SAApplicationInterfaces
{
    public class InstrumentFinder
    {
        public string[] FindResources(string a0) => default;
    }
}
