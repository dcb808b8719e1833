// Stand-in for the host platform's services: SoftPanelDataVariants (BriroDor.Names).
namespace BriroDor.Names
{
    public class SoftPanelDataVariants
    {
    }
}
