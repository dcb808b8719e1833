// Stand-in for the host platform's services: MeasControlEv (BriroDor.Application).
namespace BriroDor.Application
{
    public enum MeasControlEv
    {
    }
}
