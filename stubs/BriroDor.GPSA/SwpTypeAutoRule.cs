// Stand-in for the host platform's services: SwpTypeAutoRule (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SwpTypeAutoRule
    {
    }
}
