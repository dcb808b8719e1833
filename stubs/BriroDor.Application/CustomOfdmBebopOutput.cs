// Stand-in for the host platform's services: CustomOfdmBebopOutput (BriroDor.Application).
namespace BriroDor.Application
{
    public class CustomOfdmBebopOutput
    {
    }
}
