// Stand-in for the host platform's services: SwpTimeAutoRule (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SwpTimeAutoRule
    {
    }
}
